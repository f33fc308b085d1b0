/*
 * Coroutine that activates the given object and all of its children, then yields one frame.
 */
using UnityEngine;
using System.Collections;

public class DetailFunc_Menu : MonoBehaviour {

    public IEnumerator IEnum_show_gameList(GameObject loadObj)
    {
        loadObj.SetActiveRecursively(true);
        yield return null;
    }
}
