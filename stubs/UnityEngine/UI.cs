// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Setting a Graphic's colour, text, sprite, texture or uvRect marks it dirty, and an active
    /// graphic then rebuilds its mesh at once. The rebuild runs OnPopulateMesh, then each enabled
    /// BaseMeshEffect on the same GameObject, and stores the resulting triangle stream in vertices.
    /// Unlike Unity, UIVertex carries only a position and a colour, Text draws the plain quad
    /// instead of glyphs, and Button never raises onClick itself, so its listeners run only when
    /// onClick.Invoke is called.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Empty: only here so that `using UnityEngine.SocialPlatforms;` compiles.
    public interface ISocialPlatform
    {
    }
}

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    // Vertices and triangle indices of one UI element's mesh while it is built.
    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public void Clear()
        {
            verts.Clear();
            indices.Clear();
        }

        public void AddVert(UIVertex v) { verts.Add(v); }

        public void AddVert(Vector3 position, Color32 color)
        {
            AddVert(new UIVertex { position = position, color = color });
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.Add(idx0);
            indices.Add(idx1);
            indices.Add(idx2);
        }

        // A triangle stream has three vertices per triangle, repeated where triangles share them.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            int start = this.verts.Count;
            this.verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++)
                indices.Add(start + i);
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices)
                stream.Add(verts[i]);
        }
    }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;

        // Stand-in: the triangle stream of the last mesh build, after the mesh effects.
        public List<UIVertex> vertices = new List<UIVertex>();

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color == value) return;
                m_Color = value;
                SetVerticesDirty();
            }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        protected virtual void OnEnable() { SetVerticesDirty(); }

        public virtual void SetAllDirty() { SetVerticesDirty(); }

        // Unity rebuilds dirty graphics before drawing; here an active graphic rebuilds at once.
        public virtual void SetVerticesDirty()
        {
            if (IsActive())
                Rebuild();
        }

        void Rebuild()
        {
            VertexHelper helper = new VertexHelper();
            OnPopulateMesh(helper);
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
                if (effect.enabled)
                    effect.ModifyMesh(helper);
            List<UIVertex> stream = new List<UIVertex>();
            helper.GetUIVertexStream(stream);
            vertices = stream;
        }

        // One quad over the RectTransform's rect.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform != null ? rectTransform.rect : Rect.zero;
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c);
            vh.AddVert(new Vector3(r.xMin, r.yMax), c);
            vh.AddVert(new Vector3(r.xMax, r.yMax), c);
            vh.AddVert(new Vector3(r.xMax, r.yMin), c);
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value) return;
                m_Text = value ?? string.Empty;
                SetVerticesDirty();
            }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                if (m_Sprite == value) return;
                m_Sprite = value;
                SetAllDirty();
            }
        }

        // Sizes the RectTransform to the sprite's pixel rect.
        public void SetNativeSize()
        {
            if (m_Sprite == null || rectTransform == null) return;
            rectTransform.sizeDelta = m_Sprite.rect.size;
            SetAllDirty();
        }
    }

    public class RawImage : Graphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; SetVerticesDirty(); }
        }

        public Rect uvRect
        {
            get { return m_UVRect; }
            set { m_UVRect = value; SetVerticesDirty(); }
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }

        protected virtual void OnEnable()
        {
            if (graphic != null) graphic.SetVerticesDirty();
        }

        protected virtual void OnDisable()
        {
            if (graphic != null) graphic.SetVerticesDirty();
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Button : UIBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public Vector2 velocity;
    }
}
