// Stands in for the Unity engine: GameObject, Component, Behaviour, Transform and RectTransform
// (the object tree, activation and components).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		/// <summary>Set by the player on objects kept out of the running scene (prefab templates).</summary>
		internal bool template;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			Transform t = rect ? new RectTransform() : new Transform();
			t.gameObject = this;
			t.name = name;
			components.Add(t);
			Loop.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public bool activeSelf
		{
			get { return activeSelf_; }
			internal set { activeSelf_ = value; }
		}

		public bool activeInHierarchy => activeSelf_ && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

		/// <summary>No template (prefab) above it: the object runs in the scene.</summary>
		internal bool InScene
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentT)
					if (t.gameObject.template) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			activeSelf_ = value;
			Loop.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			if (Loop.NeedsRect(type) && !(transform is RectTransform)) transform.BecomeRect();
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (c is MonoBehaviour b) Loop.Refresh(b, activeInHierarchy && InScene);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject_;

		public GameObject gameObject
		{
			get { return gameObject_; }
			internal set { gameObject_ = value; }
		}

		public Transform transform => gameObject_.transform;

		public T GetComponent<T>()
		{
			return gameObject_.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour b && gameObject_ != null) Loop.Refresh(b, gameObject_.activeInHierarchy && gameObject_.InScene);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPosition_;
		Vector3 localScale_ = new Vector3(1F, 1F, 1F);
		Quaternion rotation_ = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition
		{
			get { return localPosition_; }
			set { localPosition_ = value; }
		}

		public Vector3 localScale
		{
			get { return localScale_; }
			set { localScale_ = value; }
		}

		/// <summary>World position: the local positions added up the parent chain.</summary>
		public Vector3 position
		{
			// The parent's rotation and scale are ignored here, unlike Unity, which transforms the
			// local position through them: with a parent at (10, 0, 0) scaled 2, a local (1, 0, 0)
			// gives (11, 0, 0) in this stub and (12, 0, 0) in Unity.
			get { return parentT == null ? localPosition_ : parentT.position + localPosition_; }
			set { localPosition_ = parentT == null ? value : value - parentT.position; }
		}

		public Quaternion rotation
		{
			get { return rotation_; }
			set { rotation_ = value; }
		}

		public void Rotate(Vector3 eulers)
		{
			// The angles are added to the stored Euler angles, whereas Unity composes the new
			// rotation with the old one as a quaternion, so results differ once more than one axis
			// turns.
			rotation_ = new Quaternion(rotation_.eulerAngles + eulers);
		}

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value); }
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			SetParentQuiet(p);
			if (worldPositionStays) position = world;
			Loop.Refresh(gameObject);
		}

		internal void SetParentQuiet(Transform p)
		{
			for (Transform t = p; t != null; t = t.parentT)
				if (t == this) throw new UnityException("Cannot set the parent of " + name + " to itself or a child of it");
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
		}

		/// <summary>
		/// Root objects always report 0 here, and SetSiblingIndex ignores them, while Unity gives
		/// and changes their order among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex()
		{
			return parentT == null ? 0 : parentT.children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			if (parentT == null) return;
			List<Transform> list = parentT.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		/// <summary>Enumerates the children by index, as Unity's Transform does.</summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}

		internal virtual void CopyTo(Transform t)
		{
			t.localPosition_ = localPosition_;
			t.localScale_ = localScale_;
			t.rotation_ = rotation_;
		}

		/// <summary>Replaces this Transform by a RectTransform, as adding a UI component does.</summary>
		internal void BecomeRect()
		{
			RectTransform r = new RectTransform();
			CopyTo(r);
			r.gameObject = gameObject;
			r.name = name;
			r.parentT = parentT;
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
			foreach (Transform c in children) { c.parentT = r; r.children.Add(c); }
			children.Clear();
			gameObject.components[0] = r;
			destroyed = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		Vector2 anchorMin_ = new Vector2(0.5F, 0.5F);
		Vector2 anchorMax_ = new Vector2(0.5F, 0.5F);
		Vector2 sizeDelta_ = new Vector2(100F, 100F);
		/// <summary>
		/// The pivot is fixed at the centre in this stub, while Unity's RectTransform lets it be
		/// set.
		/// </summary>
		static readonly Vector2 pivot = new Vector2(0.5F, 0.5F);

		/// <summary>The position of the pivot relative to the anchors, kept as the local position.</summary>
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta
		{
			get { return sizeDelta_; }
			set { sizeDelta_ = value; }
		}

		public Vector2 anchorMin
		{
			get { return anchorMin_; }
			set { anchorMin_ = value; }
		}

		public Vector2 anchorMax
		{
			get { return anchorMax_; }
			set { anchorMax_ = value; }
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta_, pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				sizeDelta_ -= offset;
				anchoredPosition += Vector2.Scale(offset, new Vector2(1F, 1F) - pivot);
			}
		}

		/// <summary>The rectangle around the pivot: the anchors' share of the parent's size plus sizeDelta.</summary>
		public Rect rect
		{
			get
			{
				Vector2 parentSize = parentT is RectTransform p ? new Vector2(p.rect.width, p.rect.height) : new Vector2(Screen.width, Screen.height);
				Vector2 size = Vector2.Scale(parentSize, anchorMax_ - anchorMin_) + sizeDelta_;
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		internal override void CopyTo(Transform t)
		{
			base.CopyTo(t);
			if (t is RectTransform r)
			{
				r.anchorMin_ = anchorMin_;
				r.anchorMax_ = anchorMax_;
				r.sizeDelta_ = sizeDelta_;
			}
		}
	}

	internal class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
