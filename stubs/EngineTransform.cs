// Stand-in for Unity's engine (UnityEngine): Transform and RectTransform, a real hierarchy of local and world poses. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 lp = Vector3.zero, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        public Vector3 position
        {
            get { return p is null ? lp : p.TransformPoint(lp); }
            set { lp = p is null ? value : p.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return p is null ? lr : p.rotation * lr; }
            set { lr = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        Vector3 Lossy => p is null ? ls : Vector3.Scale(p.Lossy, ls);

        public Transform parent { get { return p; } set { SetParent(value, true); } }
        public Transform root => p is null ? this : p.root;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(parent, p)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = Lossy;
            Quaternion rot = rotation;
            p?.kids.Remove(this);
            p = parent;
            p?.kids.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var s = p is null ? Vector3.one : p.Lossy;
                ls = new Vector3(scale.x / s.x, scale.y / s.y, scale.z / s.z);
            }
            if (was != gameObject.activeInHierarchy) Engine.Refresh(gameObject);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public Vector3 TransformPoint(Vector3 v)
        {
            v = lp + lr * Vector3.Scale(ls, v);
            return p is null ? v : p.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 v)
        {
            if (!(p is null)) v = p.InverseTransformPoint(v);
            v = Quaternion.Inverse(lr) * (v - lp);
            return new Vector3(v.x / ls.x, v.y / ls.y, v.z / ls.z);
        }
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

        internal void Adopt(Transform old)
        {
            lp = old.lp; lr = old.lr; ls = old.ls; p = old.p; kids = old.kids;
            if (!(p is null)) p.kids[p.kids.IndexOf(old)] = this;
            foreach (var k in kids) k.p = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
