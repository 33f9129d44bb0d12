// A plain stand-in for the Spine animation runtime, written from the calls in src/: it holds the
// animation asked for and whether it loops; nothing is animated or drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public string AnimationName;
		public bool loop;
	}

	public class SkeletonUtilityBone : MonoBehaviour { }

	public class SkeletonUtility : MonoBehaviour
	{
		public List<SkeletonUtilityConstraint> constraints = new List<SkeletonUtilityConstraint> ();

		public void RegisterConstraint (SkeletonUtilityConstraint constraint) { constraints.Add (constraint); }

		public void UnregisterConstraint (SkeletonUtilityConstraint constraint) { constraints.Remove (constraint); }
	}
}
