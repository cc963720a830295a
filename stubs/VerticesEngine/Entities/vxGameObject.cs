// Stand-in for the VerticesEngine game engine: objects, components and their life cycle.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace VerticesEngine
{
    /// <summary>
    /// Base of everything in a scene: an id, an enabled state with its events, components and
    /// disposal.
    /// </summary>
    public partial class vxGameObject : IDisposable
    {
        static long nextId;

        public string Id { get; protected set; } = "";
        public string Name { get; set; } = "";
        public virtual Vector2 Position { get; set; }
        public virtual float Rotation { get; set; }
        public Microsoft.Xna.Framework.Graphics.Texture2D DefaultTexture => vxInternalAssets.Textures.Blank;
        public Graphics.vxSpriteBatch SpriteBatch => Graphics.vxGraphics.SpriteBatch;
        public static Microsoft.Xna.Framework.Graphics.Viewport Viewport => Graphics.vxGraphics.GraphicsDevice.Viewport;
        public bool IsMarkedForDisposal { get; private set; }
        public bool IsDisposed { get; private set; }
        public List<vxComponent> Components { get; } = new List<vxComponent>();

        bool isEnabled = true;
        bool isEnableNotified;
        bool isFirstUpdate = true;

        public vxGameObject()
        {
            if (HasId())
                Id = (++nextId).ToString();
        }

        protected virtual bool HasId() => true;

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                isEnableNotified = true;
                if (value) OnEnabled(); else OnDisabled();
                foreach (var component in Components)
                    component.SetEnabled(value);
            }
        }

        public virtual void OnEnabled() { }
        public virtual void OnDisabled() { }

        /// <summary>Called when the screen size changes.</summary>
        public virtual void OnGraphicsRefresh() { }

        public T AddComponent<T>() where T : vxComponent, new()
        {
            var component = new T();
            Components.Add(component);
            component.Attach(this);
            return component;
        }

        public T GetComponent<T>() where T : vxComponent
        {
            foreach (var component in Components)
                if (component is T found)
                    return found;
            return null;
        }

        /// <summary>Runs one frame of this object: the first time it also raises OnEnabled and OnFirstUpdate.</summary>
        internal void UpdateInternal()
        {
            if (isFirstUpdate)
            {
                isFirstUpdate = false;
                if (isEnabled && !isEnableNotified)
                {
                    isEnableNotified = true;
                    OnEnabled();
                }
                OnFirstUpdate();
            }
            Update();
            foreach (var component in Components.ToArray())
                component.UpdateInternal();
        }

        public virtual void OnFirstUpdate() { }
        public virtual void Update() { }

        /// <summary>Disposes the object at the end of the frame.</summary>
        public void MarkForDisposal() => IsMarkedForDisposal = true;

        public virtual void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            foreach (var component in Components)
                component.DisposeInternal();
            OnDisposed();
        }

        protected virtual void OnDisposed() { }
    }

    /// <summary>An object of a scene's entity list.</summary>
    public partial class vxEntity : vxGameObject
    {
        /// <summary>Called on every entity when an item is added to the sandbox.</summary>
        public virtual void OnNewItemAdded() { }

        /// <summary>Called on every entity once a sandbox file has been loaded.</summary>
        public virtual void PostFileLoad() { }
    }

    /// <summary>A part attached to an object, such as its renderer.</summary>
    public partial class vxComponent
    {
        public vxGameObject PairedEntity { get; private set; }
        public bool IsEnabled { get; private set; } = true;

        internal void Attach(vxGameObject owner)
        {
            PairedEntity = owner;
            Initialise();
        }

        internal void SetEnabled(bool value)
        {
            IsEnabled = value;
            if (value) OnEnabled(); else OnDisabled();
        }

        internal void UpdateInternal() => Update();
        internal void DisposeInternal() => OnDisposed();

        protected virtual void Initialise() { }
        protected virtual void Update() { }
        protected virtual void OnEnabled() { }
        protected virtual void OnDisabled() { }
        protected virtual void OnDisposed() { }
    }

    /// <summary>A component that draws its object for a camera and a render pass.</summary>
    public class vxEntityRenderer : vxComponent
    {
        public virtual void Draw(vxCamera camera, string renderpass) { }
    }
}
