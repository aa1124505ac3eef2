// A stand-in for Unity's player loop: the loaded scene, Awake, Start, Update and the end-of-frame destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static DateTime lastFrame;

        /// <summary>The root of the loaded scene; objects outside it, such as prefabs, never run.</summary>
        public static GameObject Scene { get; private set; }

        /// <summary>Loads a scene: every active object in it is awoken.</summary>
        public static void Load(GameObject root)
        {
            Scene = root;
            toDestroy.Clear();
            lastFrame = DateTime.Now;
            Awaken(root);
        }

        /// <summary>One frame: Start for the new behaviours, Update for the active ones, then destroys.</summary>
        public static void Frame()
        {
            DateTime now = DateTime.Now;
            Time.deltaTime = (float)(now - lastFrame).TotalSeconds;
            lastFrame = now;
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => b.started)) Send(behaviour, "Update");
            foreach (GameObject gameObject in toDestroy)
            {
                gameObject.destroyed = true;
                gameObject.transform.SetParent(null);
            }
            toDestroy.Clear();
        }

        internal static void Awaken(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (Transform child in gameObject.transform.children.ToArray()) Awaken(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            // Only GameObjects are queued, so Destroy on a component does nothing here, though
            // Unity removes it. Frame also sends no OnDestroy, which Unity calls on each destroyed
            // behaviour.
            if (obj is GameObject gameObject) toDestroy.Add(gameObject);
        }

        internal static void Send(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            void Walk(GameObject gameObject)
            {
                if (!gameObject.activeSelf || gameObject.destroyed) return;
                found.AddRange(gameObject.GetComponents<MonoBehaviour>());
                foreach (Transform child in gameObject.transform.children) Walk(child.gameObject);
            }
            if (Scene != null) Walk(Scene);
            return found;
        }
    }
}
