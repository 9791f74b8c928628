using UnityEngine;

[ExecuteInEditMode]
public class SubPrefab : MonoBehaviour
{
    public GameObject prefab;

    private void Start()
    {
        GameObject obj = Instantiate(prefab);
        // In the editor the copy is only shown: saved with the scene, it would be built twice.
        if(!Application.isPlaying) obj.hideFlags = HideFlags.DontSaveInEditor;
        obj.transform.SetParent(transform);
        // SetParent keeps the world pose, so this adds the parent's world position onto the
        // prefab's own offset.
        obj.transform.position += transform.position;
        obj.transform.rotation = transform.rotation;

		//Offset scale of object
		obj.transform.localScale = transform.lossyScale.Multiply(obj.transform.localScale);

        Util.RefreshLoadedObjects(obj);
    }
}
