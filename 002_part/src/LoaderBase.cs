using UnityEngine;

public class LoaderBase : MonoBehaviour
{
    public void Load() { }
}
