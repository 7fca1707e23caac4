using UnityEngine;
using System.Collections;

[System.Serializable]
public class cardReveal : MonoBehaviour {
	
	// Shadow plane object of the card
	private GameObject thisShadowPlane; 
	// Use this for initialization
	
	public virtual IEnumerator Start (){
		//Aqui é feito a busca pelo plano de sombra para desativar ele na hora da revelação inicial das cartas
		var findShadowPlane = transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		for(var i=0;i<findShadowPlane.Length;i++)
		{
			// Instantiate appends "(Clone)", so this only matches while the prefab is named
			// shadowPlane; otherwise thisShadowPlane stays null.
			if(findShadowPlane[i].gameObject.name.Equals("shadowPlane(Clone)"))
				thisShadowPlane = findShadowPlane[i].gameObject;	
		}
		//Aqui é feito a revelação inicial das cartas, ou seja, ao iniciar a fase é chamado a função abaixo
		yield return StartCoroutine("reveal");
		// Only this component is removed, so the opening reveal runs once per card.
		Destroy(this);
	}
		
	// Reveal the card, pause for a few seconds, then re-hide the card
	public virtual IEnumerator reveal (){
		yield return new WaitForSeconds (1f);
		GetComponent<Animation>().Play("reveal"); 
		// 8 para o tempo de revelação das cartas 
		yield return new WaitForSeconds (8f);
		//Depois de revelar no Animation desligo o plano de sombras
		thisShadowPlane.GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds (GetComponent<Animation>()["reveal"].length);
		GetComponent<Animation>().Play ("hide");
		// Dividing by 1.2 shows the plane before "hide" ends, e.g. a 1.2 s clip brings it back
		// after 1 s.
		yield return new WaitForSeconds (GetComponent<Animation>()["hide"].length/1.2f);
		//E ligo ele novamente no Animation
		thisShadowPlane.GetComponent<Renderer>().enabled = true;
	}
}
