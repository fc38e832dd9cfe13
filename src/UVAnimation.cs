/*
 * Each frame, scrolls the renderer's texture named texName by offsetPerFrame scaled by frame time.
 */
using UnityEngine;
public class UVAnimation : MonoBehaviour
{
	private Renderer rend;
	private Vector2 offset = Vector2.zero;
	public Vector2 offsetPerFrame;
	public string texName = "_MainTex";
	private void Start()
	{
		rend = GetComponent<Renderer>();
	}
	private void Update()
	{
		offset += offsetPerFrame * Time.deltaTime;
		rend.material.SetTextureOffset(texName, offset);
	}
}
