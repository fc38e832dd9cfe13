/*
 * Its Start and Update bodies are empty, so it adds no behavior.
 */
using UnityEngine;
public class WhileDragTransform : MonoBehaviour
{
	private void Start()
	{
	}
	private void Update()
	{
	}
}
