// Stand-in for the VerticesEngine game engine: particles, their pools and the object pool.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;

namespace VerticesEngine.Particles
{
    /// <summary>Where a particle draws relative to the scene's entities.</summary>
    public enum vxEnumParticleLayer { FarBackground, BackgroundScenary, BackgroundEntities, BelowGameObjects, OnGameObjects, Foreground, Foreground_Front, AboveScene }

    /// <summary>Registers a sandbox particle kind under a key, with the size of its pool.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class vxRegisterAsSandboxParticleAttribute : Attribute
    {
        public string Name { get; }
        public object Key { get; }
        public int PoolSize { get; }
        public vxRegisterAsSandboxParticleAttribute(string name, object key, int poolSize) { Name = name; Key = key; PoolSize = poolSize; }
    }

    /// <summary>Registers a class as a pooled particle kind, spawned by its class name.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class vxRegisterAsParticleSystem : Attribute
    {
        public string Name { get; }
        public int PoolSize { get; }
        public vxRegisterAsParticleSystem(string name, int poolSize) { Name = name; PoolSize = poolSize; }
    }

    public interface vxIParticle
    {
        bool IsAlive { get; set; }
        vxIParticle OnParticleSpawned(vxGameObject emitter);
    }

    /// <summary>A 2D particle: one made for a pool is alive from its spawn until it sets IsAlive to false; a game may also make one itself.</summary>
    public partial class vxParticle2D : vxEntity2D, vxIParticle
    {
        public int Index { get; }
        public vxEnumParticleLayer ParticleLayer { get; set; } = vxEnumParticleLayer.OnGameObjects;
        bool isAlive;

        public bool IsAlive
        {
            get => isAlive;
            set
            {
                if (isAlive == value)
                    return;
                isAlive = value;
                if (!value)
                {
                    OnParticleDespawned();
                    IsEnabled = false;
                }
            }
        }

        public vxParticle2D(vxGameplayScene2D scene, Rectangle spriteSheetRegion, int index) : base(scene, spriteSheetRegion, Vector2.Zero)
        {
            Index = index;
            IsPooled = true;
        }

        public virtual vxIParticle OnParticleSpawned(vxGameObject emitter) => this;
        protected virtual vxIParticle OnParticleDespawned() => this;
    }

    /// <summary>A scene's particle pools, one for each registered particle kind; it updates and draws the live ones.</summary>
    public class vxParticleSystem : IDisposable
    {
        readonly vxGameplaySceneBase scene;
        readonly Dictionary<string, List<vxIParticle>> pools = new Dictionary<string, List<vxIParticle>>();
        readonly Dictionary<string, int> next = new Dictionary<string, int>();

        public vxParticleSystem(vxGameplaySceneBase scene) { this.scene = scene; }

        /// <summary>The particle system of the current scene.</summary>
        public static vxParticleSystem Instance => vxSceneManager.CurrentScene?.ParticleSystem;

        public T Spawn<T>(vxGameObject emitter = null) where T : class, vxIParticle => (T)SpawnParticle(typeof(T).Name, emitter);

        List<vxIParticle> GetPool(string key)
        {
            if (pools.TryGetValue(key, out var pool))
                return pool;
            pool = new List<vxIParticle>();
            pools[key] = pool;
            if (vxTypeRegistry.ParticleTypes.TryGetValue(key, out var entry))
            {
                for (int i = 0; i < entry.Size; i++)
                {
                    // A pooled particle waits switched off until it is spawned.
                    var particle = (vxIParticle)Activator.CreateInstance(entry.Type, scene, Vector2.Zero, i);
                    if (particle is vxGameObject obj)
                        obj.IsEnabled = false;
                    pool.Add(particle);
                }
            }
            return pool;
        }

        internal void Update()
        {
            foreach (var pool in pools.Values)
                foreach (var particle in pool.ToArray())
                    if (particle is vxGameObject obj && particle.IsAlive && obj.IsEnabled && !obj.IsDisposed)
                        obj.UpdateInternal();
        }

        internal void Draw(vxCamera camera, vxEnumParticleLayer layer)
        {
            foreach (var pool in pools.Values)
                foreach (var particle in pool)
                    if (particle is vxParticle2D p && p.IsAlive && p.IsEnabled && (p.ParticleLayer <= vxEnumParticleLayer.BelowGameObjects) == (layer == vxEnumParticleLayer.BelowGameObjects))
                        p.Draw(camera, Graphics.vxRenderPipeline.Passes.Main);
        }

        public void Dispose()
        {
            foreach (var pool in pools.Values)
                foreach (var particle in pool)
                    (particle as vxGameObject)?.Dispose();
            pools.Clear();
        }

        /// <summary>Brings the next particle of the kind to life at the emitter; null for an unknown kind.</summary>
        public vxIParticle SpawnParticle(object key, vxGameObject emitter = null)
        {
            string name = key.ToString();
            var pool = GetPool(name);
            if (pool.Count == 0)
                return null;
            next.TryGetValue(name, out int index);
            // Prefer a particle that is not alive; when all are, the oldest is reused.
            var particle = pool.Skip(index).Concat(pool.Take(index)).FirstOrDefault(p => !p.IsAlive) ?? pool[index % pool.Count];
            next[name] = (pool.IndexOf(particle) + 1) % pool.Count;
            if (particle is vxGameObject obj)
                obj.IsEnabled = true;
            particle.IsAlive = true;
            if (particle is vxEntity2D entity && emitter is vxEntity2D source)
                entity.Position = source.Position;
            return particle.OnParticleSpawned(emitter);
        }
    }
}

namespace VerticesEngine
{
    /// <summary>Registers a class for reuse through vxObjectPool.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class vxRegisterObjectPool : Attribute
    {
        public int PoolSize { get; }
        public vxRegisterObjectPool(int poolSize) { PoolSize = poolSize; }
    }

    /// <summary>Hands out switched-off instances for reuse, creating new ones when none is free.</summary>
    public class vxObjectPool
    {
        public static vxObjectPool Instance { get; } = new vxObjectPool();
        readonly List<vxEntity2D> items = new List<vxEntity2D>();

        public T Spawn<T>() where T : vxEntity2D, new()
        {
            var scene = vxSceneManager.CurrentScene;
            var item = items.OfType<T>().FirstOrDefault(i => !i.IsEnabled && !i.IsDisposed && i.Scene == scene);
            if (item == null)
            {
                item = new T();
                item.IsPooled = true;
                items.Add(item);
            }
            item.IsEnabled = true;
            return item;
        }

        internal void Release(vxGameplaySceneBase scene) => items.RemoveAll(i => i.Scene == scene || i.IsDisposed);
    }

    /// <summary>Finds the registration attributes in a content pack's assembly.</summary>
    internal static class vxTypeRegistry
    {
        internal struct PoolEntry { public Type Type; public int Size; }
        internal static readonly Dictionary<string, PoolEntry> ParticleTypes = new Dictionary<string, PoolEntry>();

        internal static void Register(Assembly assembly, object pack = null)
        {
            Diagnostics.vxDebug.RegisterCommands(assembly);
            foreach (var type in assembly.GetTypes())
            {
                var entity = type.GetCustomAttribute<vxRegisterAsSandboxEntityAttribute>();
                if (entity != null)
                    vxEntityRegister.Register(type, entity, pack as Plugins.vxIPlugin);
                var particle = type.GetCustomAttribute<Particles.vxRegisterAsParticleSystem>();
                if (particle != null)
                    ParticleTypes[type.Name] = new PoolEntry { Type = type, Size = particle.PoolSize };
                var sandboxParticle = type.GetCustomAttribute<Particles.vxRegisterAsSandboxParticleAttribute>();
                if (sandboxParticle != null)
                    ParticleTypes[sandboxParticle.Key.ToString()] = new PoolEntry { Type = type, Size = sandboxParticle.PoolSize };
            }
        }
    }
}
