/*
 * Snapshot classes for a transform: one keeps the local position, rotation, scale, parent and
 * sibling order, and the other keeps the world position, rotation and lossy scale. The constructor
 * captures a transform, and SetFromTransform copies over only the fields that differ, returning
 * true if any changed, so callers can tell whether the transform moved since the last snapshot.
 */
using System;
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
	[Serializable]
	public class TransformData
	{
		public Vector3 LocalPosition = Vector3.zero;
		public Quaternion LocalRotation = Quaternion.identity;
		public Vector3 LocalScale = Vector3.one;
		public Transform Parent;
		public int SiblingIndex;

		public TransformData(Transform sourceTransform)
		{
			LocalPosition = sourceTransform.localPosition;
			LocalRotation = sourceTransform.localRotation;
			LocalScale = sourceTransform.localScale;
			Parent = sourceTransform.parent;
			SiblingIndex = sourceTransform.GetSiblingIndex ();
		}

		public bool SetFromTransform(Transform sourceTransform, bool ignoreSiblingChange = false)
		{
			bool dirty = false;
			// Unity compares Vector3 and Quaternion values approximately, so tiny drifts below its
			// tolerance don't count as a change.
			if(LocalPosition != sourceTransform.localPosition)
			{
				LocalPosition = sourceTransform.localPosition;
				dirty = true;
			}
			if(LocalRotation != sourceTransform.localRotation)
			{
				LocalRotation = sourceTransform.localRotation;
				dirty = true;
			}
			if(LocalScale != sourceTransform.localScale)
			{
				LocalScale = sourceTransform.localScale;
				dirty = true;
			}
			if(Parent != sourceTransform.parent)
			{
				Parent = sourceTransform.parent;
				dirty = true;
			}
			// When ignoreSiblingChange is true, a reorder among siblings neither updates
			// SiblingIndex nor marks the data dirty, so the stored index can fall behind the real
			// one.
			if(SiblingIndex != sourceTransform.GetSiblingIndex() && !ignoreSiblingChange)
			{
				SiblingIndex = sourceTransform.GetSiblingIndex ();
				dirty = true;
			}
			return dirty;
		}
	}

	[Serializable]
	public class WorldTransformData
	{
		public Vector3 Position = Vector3.zero;
		public Quaternion Rotation = Quaternion.identity;
		/// <summary>
		/// Lossy scale is Unity's approximate world scale taken from the whole parent chain.
		/// </summary>
		public Vector3 LossyScale = Vector3.one;
		public Transform Parent;
		public int SiblingIndex;

		public WorldTransformData(Transform sourceTransform)
		{
		    Position = sourceTransform.position;
			Rotation = sourceTransform.rotation;
			LossyScale = sourceTransform.lossyScale;
			Parent = sourceTransform.parent;
			SiblingIndex = sourceTransform.GetSiblingIndex ();
		}

		public bool SetFromTransform(Transform sourceTransform, bool ignoreSiblingChange = false)
		{
			bool dirty = false;
		    if (Position != sourceTransform.position)
		    {
		        Position = sourceTransform.position;
		        dirty = true;
		    }
		    if (Rotation != sourceTransform.rotation)
		    {
		        Rotation = sourceTransform.rotation;
		        dirty = true;
		    }
		    if (LossyScale != sourceTransform.lossyScale)
		    {
		        LossyScale = sourceTransform.lossyScale;
		        dirty = true;
		    }
		    if (Parent != sourceTransform.parent)
		    {
		        Parent = sourceTransform.parent;
		        dirty = true;
		    }
		    if (SiblingIndex != sourceTransform.GetSiblingIndex() && !ignoreSiblingChange)
		    {
		        SiblingIndex = sourceTransform.GetSiblingIndex ();
		        dirty = true;
		    }
			return dirty;
		}
	}
}
