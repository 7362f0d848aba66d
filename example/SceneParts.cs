// Small pieces both scene builders use: objects, blank placeholder art and sounds, as the editor
// would have created them.
using System;
using UnityEngine;
using UnityEngine.Localization;

public static class SceneParts
{
    /// <summary>
    /// A new object under the parent (or at the root), with the components asked for.
    /// </summary>
    public static GameObject Object(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// A UI object: its transform is a RectTransform.
    /// </summary>
    public static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        Type[] all = new Type[components.Length + 1];
        all[0] = typeof(RectTransform);
        components.CopyTo(all, 1);
        return Object(name, parent, all);
    }

    /// <summary>
    /// A component on a new child object.
    /// </summary>
    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Object(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// An AudioSource with a blank placeholder clip of the given length.
    /// </summary>
    public static AudioSource Sound(string name, Transform parent, float length = 1f, bool loop = false)
    {
        AudioSource source = Add<AudioSource>(name, parent);
        source.clip = new AudioClip(length);
        source.loop = loop;
        return source;
    }

    /// <summary>
    /// A string from the game's tables; with no table loaded it reads as its key.
    /// </summary>
    public static LocalizedString Text(string key)
    {
        return new LocalizedString("Game", key);
    }

    /// <summary>
    /// An inactive holder: prefabs kept under it stay asleep until Instantiate copies them.
    /// </summary>
    public static Transform PrefabHolder()
    {
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        return holder.transform;
    }
}
