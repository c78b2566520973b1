// Stand-in for UnityEngine.Resources: a prefab is a plain text file <path>.txt in the game's Resources
// folder, copied beside the build. One object a line; two spaces of indentation more make a line a
// child of the line above it. After the name: #Tag, @x,y,z (local position), - (inactive), a
// component's type name, and field=value for that component's public field (a number, true/false, a
// word, or the name of another object in the file; names separated by commas fill an array).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// An asset that is not in the scene; null when there is no such file.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            var parents = new List<Transform>();
            var byName = new Dictionary<string, GameObject>();
            var fields = new List<(Component component, string field, string value)>();
            foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var gameObject = new GameObject(words[0], false);
                if (depth > 0) gameObject.transform.SetParent(parents[depth - 1], false);
                parents.RemoveRange(depth, parents.Count - depth);
                parents.Add(gameObject.transform);
                byName.TryAdd(words[0], gameObject);
                Component component = null;
                foreach (string word in words.Skip(1))
                {
                    if (word[0] == '#') gameObject.tag = word.Substring(1);
                    else if (word[0] == '@') gameObject.transform.localPosition = ParseVector(word.Substring(1));
                    else if (word == "-") gameObject.active = false;
                    else if (word.Contains('=')) fields.Add((component, word.Split('=')[0], word.Split('=')[1]));
                    else component = gameObject.Add(typeof(Object).Assembly.GetTypes().First(t => t.Name == word));
                }
            }
            foreach ((Component component, string field, string value) in fields)
            {
                FieldInfo info = component.GetType().GetField(field);
                info.SetValue(component, Parse(value, info.FieldType, byName));
            }
            return parents[0].gameObject;
        }

        static Vector3 ParseVector(string text)
        {
            float[] p = text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(p[0], p[1], p[2]);
        }

        static object Parse(string value, Type type, Dictionary<string, GameObject> byName)
        {
            if (type.IsArray)
            {
                string[] items = value.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Parse(items[i], type.GetElementType(), byName), i);
                return array;
            }
            if (type == typeof(GameObject)) return byName[value];
            if (typeof(Component).IsAssignableFrom(type)) return byName[value].GetComponent(type);
            if (type.IsEnum) return Enum.Parse(type, value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Loaded prefabs are not cached, so nothing is held to unload.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
