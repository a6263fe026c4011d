// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy and local/world position,
// rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        internal void MoveStateTo(Transform other)
        {
            other.parentTransform = parentTransform;
            other.children.AddRange(children);
            other.localPos = localPos;
            other.localRot = localRot;
            other.localScl = localScl;
            foreach (Transform child in children)
            {
                child.parentTransform = other;
            }
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(this)] = other;
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        /// <summary>Keeps the world position, rotation and scale, as Unity does by default.</summary>
        public void SetParent(Transform newParent)
        {
            if (newParent == parentTransform)
            {
                return;
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            SceneData formerScene = go.Scene;
            World.ChangeHierarchy(go, () =>
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = newParent;
                if (newParent != null)
                {
                    newParent.children.Add(this);
                }
                else
                {
                    go.scene = formerScene;
                }
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                localScl = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
                position = pos;
                rotation = rot;
            });
        }

        static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRot = localRot * Quaternion.AngleAxis(angle, axis);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        /// <summary>Obsolete Unity call: the angle is in radians, about the local axis.</summary>
        public void RotateAroundLocal(Vector3 axis, float angle)
        {
            localRot = localRot * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// This is a plain field with no link to localPosition, whereas setting anchoredPosition in
        /// Unity moves the transform.
        /// </summary>
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        public Rect rect
        {
            // The pivot is always treated as centred and the anchors as meeting, so rect is
            // sizeDelta centred on the origin; for example, sizeDelta (200, 100) gives x -100, y
            // -50, width 200, height 100. Unity's rect instead shifts with the pivot and adds the
            // parent's size across spread anchors.
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
