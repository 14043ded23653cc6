// Stand-in for the Unity engine's Resources: loads text assets and prefabs from the Resources folder beside
// the running program (src/Resources is copied there). A prefab here is a text file of the stand-in's own,
// one object a line, the root first: `Root/Child: Full.Type.Name, Full.Type.Name`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string fileName = Path.GetFileName(path);
            if (!Directory.Exists(folder))
                return null;
            if (typeof(T) == typeof(GameObject))
            {
                string prefabPath = Path.Combine(folder, fileName + ".prefab");
                if (!File.Exists(prefabPath))
                    return null;
                string[] lines = File.ReadAllLines(prefabPath).Where(l => l.Trim().Length > 0).ToArray();
                return (T)(Object)new GameObject(fileName, false) { m_prefabLines = lines };
            }
            string textPath = Directory.GetFiles(folder, fileName + ".*").FirstOrDefault(f => !f.EndsWith(".prefab"));
            if (typeof(T) != typeof(TextAsset) || textPath == null)
                return null;
            return (T)(Object)new TextAsset { name = fileName, text = File.ReadAllText(textPath) };
        }

        /// <summary>
        /// Builds a live copy of a prefab: the objects and their components first, then the references, then
        /// Awake and OnEnable as the copy becomes active.
        /// </summary>
        internal static GameObject Build(GameObject _prefab)
        {
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
            GameObject root = null;
            foreach (string line in _prefab.m_prefabLines)
            {
                int colon = line.IndexOf(':');
                string path = line.Substring(0, colon).Trim();
                int slash = path.LastIndexOf('/');
                GameObject obj = new GameObject(path.Substring(slash + 1));
                if (root == null)
                {
                    root = obj;
                    root.m_activeSelf = false;
                }
                else
                {
                    obj.transform.SetParent(objects[path.Substring(0, slash)].transform, false);
                }
                objects[path] = obj;
                foreach (string typeName in line.Substring(colon + 1).Split(',').Select(t => t.Trim()).Where(t => t.Length > 0))
                {
                    obj.AddComponent(FindType(typeName));
                }
            }

            foreach (GameObject obj in objects.Values)
            {
                foreach (Component component in obj.m_components)
                {
                    foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        // Public component fields that are still null are filled from the object
                        // named like the field, or else from the same object; Unity instead
                        // restores the references saved in the prefab.
                        if (!typeof(Component).IsAssignableFrom(field.FieldType) || !ReferenceEquals(field.GetValue(component), null))
                            continue;
                        GameObject named = objects.Values.FirstOrDefault(o => o.name == field.Name);
                        Component found = ReferenceEquals(named, null) ? null : named.GetComponent(field.FieldType);
                        field.SetValue(component, ReferenceEquals(found, null) ? obj.GetComponent(field.FieldType) : found);
                    }
                }
            }

            root.name = _prefab.name + "(Clone)";
            root.SetActive(true);
            return root;
        }

        private static Type FindType(string _name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(_name);
                if (type != null)
                    return type;
            }
            throw new TypeLoadException("No type " + _name + " for a prefab");
        }
    }
}
