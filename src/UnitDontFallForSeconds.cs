/*
 * Go sets cantFallForSeconds on the DataHandler found under the root. Start must run first.
 */
using UnityEngine;
public class UnitDontFallForSeconds : MonoBehaviour
{
	private DataHandler data;
	public float seconds = 2f;
	private void Start()
	{
		data = base.transform.root.GetComponentInChildren<DataHandler>();
	}
	public void Go()
	{
		data.cantFallForSeconds = seconds;
	}
}
