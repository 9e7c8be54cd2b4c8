/*
 * Polls the particle system, children included, every half second once enabled; when nothing is
 * left alive it deactivates the object for reuse or destroys it.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UnityEngine.ParticleSystem))]

public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	
	private void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}
	
	private IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
		
		while(true && ps != null)
		{
			yield return new WaitForSeconds(0.5f);
			
			if(!ps.IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					this.gameObject.SetActive(false);
				}
				else
					GameObject.Destroy(this.gameObject);

				break;
			}
		}
	}
}
