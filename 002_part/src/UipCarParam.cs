/*
 * MonoBehaviour whose Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class UipCarParam : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
