/*
 * Base for components on a SkeletonUtilityBone that stay registered with the nearest
 * SkeletonUtility above them while enabled; subclasses supply DoUpdate.
 */
using UnityEngine;

namespace Spine.Unity {
	[RequireComponent(typeof(SkeletonUtilityBone))]
	[ExecuteInEditMode]
	public abstract class SkeletonUtilityConstraint : MonoBehaviour {
		protected SkeletonUtilityBone utilBone;
		protected SkeletonUtility skeletonUtility;

		protected virtual void OnEnable () {
			utilBone = this.GetComponent<SkeletonUtilityBone>();
			skeletonUtility = this.transform.GetComponentInParent<SkeletonUtility>();
			skeletonUtility.RegisterConstraint(this);
		}

		protected virtual void OnDisable () {
			// Uses the SkeletonUtility found in OnEnable, which runs before OnDisable.
			skeletonUtility.UnregisterConstraint(this);
		}

		public abstract void DoUpdate ();
	}
}
