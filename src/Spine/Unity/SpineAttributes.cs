/*
 * Inspector attributes for fields: an abstract base with shared options for Spine name pickers,
 * and an attribute naming the field that holds an atlas asset.
 */
using System;
using UnityEngine;

namespace Spine.Unity {
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class SpineAttributeBase : PropertyAttribute {
		public bool fallbackToTextField = false;
		public string dataField = string.Empty;
		public string startsWith = string.Empty;
		public bool includeNone = true;
	}

	public class SpineAtlasRegion : PropertyAttribute {
		public string atlasAssetField;

		/// <summary>
		/// The default empty string leaves that field unnamed.
		/// </summary>
		public SpineAtlasRegion (string atlasAssetField = "") {
			this.atlasAssetField = atlasAssetField;
		}
	}
}
