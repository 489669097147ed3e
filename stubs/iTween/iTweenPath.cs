// Stand-in for iTween's iTweenPath: a named list of nodes in the scene.
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName;
	public Vector3[] nodes;

	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath path in FindObjectsOfType(typeof(iTweenPath)))
			if (path.pathName == requestedName) return path.nodes;
		Debug.Log("No path with that name (" + requestedName + ") exists!");
		return null;
	}
}
