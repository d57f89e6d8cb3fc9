/*
 * MonoBehaviour whose Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class UipPhsTest : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
