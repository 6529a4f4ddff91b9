// Stand-in for iTween's path component: a scene object holds a named list of points and registers
// it when enabled, so scripts can ask for it by name. Written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable()
    {
        paths[pathName] = this;
    }

    /// <summary>The points of the named path, or null when no live object holds it.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        return paths.TryGetValue(requestedName, out iTweenPath p) && p != null ? p.nodes.ToArray() : null;
    }
}
