using UnityEngine;

/// <summary>
/// Lays the 20 tagged card prefabs out on 20 shuffled grid positions, each under its own parent
/// together with a shadow plane.
/// </summary>
[System.Serializable]
public class cardGenerator : MonoBehaviour {
	
	// Positions that the card can spawn in
	public Vector3[] cardLocations = new Vector3[]{new Vector3(-3,0,-0.1f), new Vector3(-1.5f,0,-0.1f), new Vector3(0,0,-0.1f), new Vector3(1.5f,0,-0.1f), 
		new Vector3(-3,0,-1.7f), new Vector3(-1.5f,0,-1.7f), new Vector3(0,0,-1.7f), new Vector3(1.5f,0,-1.7f), 
		new Vector3(-3,0,-3.3f), new Vector3(-1.5f,0,-3.3f), new Vector3(0,0,-3.3f), new Vector3(1.5f,0,-3.3f), 
		new Vector3(-3,0,-4.9f), new Vector3(-1.5f,0,-4.9f), new Vector3(0,0,-4.9f), new Vector3(1.5f,0,-4.9f),
		new Vector3(3,0,-0.1f), new Vector3(3,0,-1.7f), new Vector3(3,0,-3.3f), new Vector3(3,0,-4.9f)	
	};
	
	public GameObject allCards;
	public GameObject parentObject;
	public GameObject shadowPlane;
	
	public GameObject Elemento_jogo;
	
	// Save a card while it is being swapped with another position
	public object usedCardLocation;
	
	public GameObject[] uniqueCard = new GameObject[20];
	
	// Use this for initialization
	public virtual void  Start (){	
		//Aqui é feito o embaralhamento das cartas
		//Pego os vinte objetos com tag Cards e coloco no vetor uniqueCard
		uniqueCard = GameObject.FindGameObjectsWithTag("Cards");
		// Fisher-Yates shuffle: slot i swaps with a random slot from i to the end.
		// Random.Range(int,int) excludes its max, so index is 0..19, and the "Cards" tag must
		// match at least cardLocations.Length objects.
		for (int i = 0; i <= 19; i++){
			// Choose a random position
			int index = Random.Range(i, cardLocations.Length);
			// Save the position that we are currently accessing
			this.usedCardLocation = uniqueCard[i];
			// Set the random position equal to the currently accessed position
			uniqueCard[i] = uniqueCard[index];
			// Set the saved (or previously accessed) position equal to the random position
			uniqueCard[index] = (GameObject) this.usedCardLocation;
			
		}
		//Aqui é feito o embaralhamento das localizaçoes das cartas
		for (int i = 0; i <= 19; i++){
			// Choose a random position
			int index = Random.Range(i, cardLocations.Length);
			// Save the position that we are currently accessing
			this.usedCardLocation = cardLocations[i];
			// Set the random position equal to the currently accessed position
			cardLocations[i] = cardLocations[index];
			// Set the saved (or previously accessed) position equal to the random position
			cardLocations[index] = (Vector3) this.usedCardLocation;
			
			// Create an instance of the shuffled prefab cards
			GameObject child = (GameObject) Instantiate(uniqueCard[i], new Vector3(0,0,0), Quaternion.identity);
			// The plane starts 0.05 below the origin, so once it is parented to Pai at the origin
			// it keeps that offset under the card.
			GameObject PlaneSombra = (GameObject) Instantiate (shadowPlane, new Vector3(0,-0.05f,0), Quaternion.identity);
			GameObject Pai = (GameObject) Instantiate (parentObject, new Vector3(0,0,0), Quaternion.identity);
			
			//Coloco o child(carta) e o PlaneSombra que é filho dele dentro do fundo que vão rodar na cena
			//A posição das cartas e do plano de sombra é feita dentro do parentObject já instanciado em uma das localizações aleatórias
			child.transform.parent = Pai.transform;
			PlaneSombra.transform.parent = Pai.transform;
			// Pai moves only after both children are attached, so card and plane move together.
			Pai.transform.position = cardLocations[i];
			Pai.transform.parent = Elemento_jogo.transform;
		}
		
		// The tagged originals served only as Instantiate templates; removing them is put off by
		// 0.1 s.
		Destroy(allCards, 0.1f);
		
	}
}
