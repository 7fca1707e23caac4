using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements; //Uso do unity ads
[System.Serializable]
public class cardSelection : MonoBehaviour {
	// Hit info for raycast
	public RaycastHit hit;
	
	// Prefab that plays when a match is found
	public GameObject particlePoof;
	
	// Different audio clips
	public AudioSource matchSound;
	public AudioSource cardFlipUp;
	public AudioSource cardFlipDown;
	
	// Link the in game GUI into script
	public TextMesh timeGUI;
	public TextMesh scoreGUI;
	
	//Eu linkei as três parentes pq os botões poderão ser desativados
	public Transform ElementosJogo; //Telas de Game Over
	public Transform botoes;// Botões de voltar e recomeçar na tela de Game Over
	public Transform cartas;//Referencia para as cartas da tela de Game Over não interferirem no jogo
	public Transform ganharGUI; //Tela de Game Over ao vencer 
	public Transform perderGUI; //Tela de Perder ao ficar com score menor que zero
	public Transform cartas_acertou; //Referencia as cartas com bordinha vermelha, marcando os acertos
	
	// The two cards that are compared to find a match
	public GameObject matchOne;
	public GameObject matchTwo;
	
	// Keep track of the amount of match attempts the player took
	public int cardsLeft = 20;
	public int timeTotal; //Tempo do jogador
	public int score = 20; //Pontuação do jogador
	
	// Prevents the counter from starting too early
	public int start_time =8; //Tem dar 8 para primeira revelação de cartas
	public bool count_time = true; //Iniciar contagem apenas com cartas reveladas
	
	//Objeto shadow plane
	private GameObject thisShadowPlaneOne;
	private GameObject thisShadowPlaneTwo;
	public object findShadowPlane;
	//Contato deos acertos
	public int acertos;
	//Habilita o jogador jogar, após o sistema rodar tudo.
	public bool habilitar;
	
	//Pega os 20 objetos com tag CardsAcertou, ou seja, bordas vermelhas, marcando acertos.
	//Usado para acender bordinhas dem orange quando jogador acertar cartas, referente ao vetor uniqueCard[] do cardGenerator
	public GameObject[] uniCard;
	
	public  void  Awake (){
		if (Screen.fullScreen)
			Screen.SetResolution (Screen.currentResolution.width, Screen.currentResolution.height, true);
		// FindGameObjectsWithTag finds only active objects, so the borders are cached here before
		// being switched off; later lookups could not find them.
		uniCard = GameObject.FindGameObjectsWithTag("CardsAcertou"); //Pega as cartas com bordas vermelhas desativadas, marcando acertos. 
		for(int i = 0; i < uniCard.Length; i++) //Desativa todos os 20 objetos
			uniCard[i].SetActive(false); //as bordinhas vão se acender de acordo com o acerto. uniCard[i] É referente a uniqueCard[] do cardGenerator
	}
	
	public virtual IEnumerator  DestruirObjeto (GameObject objone, GameObject objtwo){
		yield return new WaitForSeconds(5);
		//Destrói as cartas de acordo com o acerto do jogador
		Destroy(objone);
		Destroy(objtwo);
		//Cria 2 particles na posição das cartas quando ocorre o acerto
		var PuffOne = (GameObject)Instantiate(particlePoof, objone.transform.position, Quaternion.identity);
		var PuffTwo = (GameObject)Instantiate(particlePoof, objtwo.transform.position, Quaternion.identity);
		
		matchSound.Play();
		for(int i = 0; i < uniCard.Length; i++)
		{
			// A border lights only when its name equals the card instance's name, "(Clone)" suffix
			// included.
			if(uniCard[i].name == objone.name)
				uniCard[i].SetActive(true);
		}
		Destroy(PuffOne, 3.5f);
		Destroy(PuffTwo, 3.5f);
	}
	
	// Update is called once per frame
	public  void  Update (){
		// Input unlocks 10 s after load. The timer counts from 8 s, so the first value shown is 2.
		if(Time.timeSinceLevelLoad >= 10 && count_time == true){
			habilitar = true;
			timeTotal = (int)(Time.timeSinceLevelLoad - start_time);
			timeGUI.text = string.Empty +timeTotal;
		}
		
		// Quit the app if the back button is pressed
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
			
	}
	
	//Revela primeira carta, coloco no vetor GameObject matchOne. 
	public virtual IEnumerator revealCardOne (){
		matchOne = hit.transform.gameObject;
		// Searches the card's parent, which holds the card and its shadow plane. With no
		// "shadowPlane(Clone)" there, the previous value is kept.
		findShadowPlane = matchOne.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		foreach(Transform shadowPlane in (findShadowPlane as IEnumerable)){
			if(shadowPlane.gameObject.name == "shadowPlane(Clone)")
			{
				thisShadowPlaneOne = shadowPlane.gameObject;
			}
		}
		// make first card selected to be revealed
		matchOne.GetComponent<Animation>().Play("reveal");
		cardFlipUp.Play();
		//Desabilito o plano de sombras
		yield return new WaitForSeconds(.2f);
		thisShadowPlaneOne.GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds (matchOne.GetComponent<Animation>()["reveal"].length); 
	}
	
	//Revela Segunda carta, coloco no vetor GameObject MatchTwo, depois comparo.
	public virtual IEnumerator revealCardTwo (){
		// Make second card selected to be revealed
		// Save the second card
		
		matchTwo = hit.transform.gameObject;
		findShadowPlane = matchTwo.transform.parent.gameObject.GetComponentsInChildren(typeof(Transform));
		foreach(Transform shadowPlane in (findShadowPlane as IEnumerable)){
			if(shadowPlane.gameObject.name == "shadowPlane(Clone)")
			{
				thisShadowPlaneTwo = shadowPlane.gameObject;
			}
		}
		
		matchTwo.GetComponent<Animation>().Play("reveal");
		cardFlipUp.Play();
		// Desabilito o plano de sombras
		yield return new WaitForSeconds(.2f);
		thisShadowPlaneTwo.GetComponent<Renderer>().enabled = false;
		
		// Clicking the first card again ends here with matchOne still set, so the next click is
		// again treated as a second card.
		if(matchOne == matchTwo) //Ativa quando as cartas comparadas forem iguias, ou seja, tem que jogar denovo
			yield break;
			
		// Reveal the second card again to resync the animations
		matchTwo.GetComponent<Animation>().Play("reveal");
		yield return new WaitForSeconds (.2f);
		thisShadowPlaneTwo.GetComponent<Renderer>().enabled = false;
		// Waits for the card's default clip length; Main is waiting on this coroutine, so no new
		// raycast replaces hit meanwhile.
		yield return new WaitForSeconds (hit.transform.gameObject.GetComponent<Animation>().clip.length); // Give time for cards to reveal themselves
		
		//Ai sim comparo e vejo se a segunda carta é igual a segunda
		// The two revealed cards match
		if(matchOne.name == matchTwo.name){
			//Informações de acerto a primeira vista
			count_time = false;
			//Desativa os colliders para que as cartas acertadas não sejam clicadas de novo
			matchOne.GetComponent<Collider>().enabled = false;
			matchTwo.GetComponent<Collider>().enabled = false;
			// Colliders are already off, so the raycast cannot hit these cards during the 5 s
			// before they are destroyed.
			StartCoroutine(DestruirObjeto(matchOne, matchTwo)); //Função que destroiem as cartas de acerto.
			// Decrement the cardsLeft to keep track of the game
			cardsLeft -= 2;
			// Increment the GUI text everytime user makes a match and keep track of tries
			scoreGUI.text = string.Empty + score;
			acertos++; //Guarda os acertos
			count_time = true; //Novamente para contar o tempo
		} else {
				// The cards did not match so flip them back down. 
				// But give at least half a second for the player to see the two revealed and compared cards
				yield return new WaitForSeconds (.5f);
				matchOne.GetComponent<Animation>().Play ("hide");
				matchTwo.GetComponent<Animation>().Play("hide");
				cardFlipDown.Play();
				
				// score only falls on a mismatch; from 20, twenty misses reach 0 and trigger
				// gameLost in Main.
				score--;
				//Atualiza a pontuação na tela
				scoreGUI.text = string.Empty + score;
				// Give time for first card to flip down before animating second card
				yield return new WaitForSeconds (matchTwo.GetComponent<Animation>()["hide"].length/1.2f); 
				//Ligo os planos de sombra já que estão escondidos, já que as cartas acima foram viradas, para cobrir as cartas.
				thisShadowPlaneOne.GetComponent<Renderer>().enabled = true;
				thisShadowPlaneTwo.GetComponent<Renderer>().enabled = true;
		}
		
		// The revealed cards were revealed and hid again so the variables are free to save a new value
		matchOne = null;
		// With matchOne null, Main treats the next click as a first card.
		matchTwo = null;
				
	}
	//Função quando o jogador GANHA
	public  void gameWon (){
		// Stops the timer so the time shown on the summary screen stays fixed.
		count_time = false;
		//Desativo os botões, inutilizando o jogo
		ElementosJogo.gameObject.SetActive(false);
		ganharGUI.gameObject.SetActive(true); //Ativo a tela onde mostrar os informes do jogador, desativada do inicio do jogo
		// The end screen needs children named _tempo, _acertos and _tentativas.
		ganharGUI.FindChild("_tempo").GetComponent<TextMesh>().text = "Tempo: "+ timeTotal;
		ganharGUI.FindChild("_acertos").GetComponent<TextMesh>().text = "Acertos: "+ acertos;
		ganharGUI.FindChild("_tentativas").GetComponent<TextMesh>().text = "Tentativas: "+ score;
		//Desativo bordinhas laranjas
		cartas_acertou.gameObject.SetActive(false);
		//Droppa os botões para que o jogador possa jogar novamente ou voltar ao jogo, já que desativei ele um pouco acima
		botoes.gameObject.SetActive(true);
		//Tendo vencido ele também dropa as 20 cartas na mesa ao fundo da tela.
		cartas.gameObject.SetActive(true);
	}
	
	//Função quando o jogador PERDE
	public  void gameLost (){
		count_time = false;
		//Desativo os botões, inutilizando o jogo
		ElementosJogo.gameObject.SetActive(false);
		perderGUI.gameObject.SetActive(true); //Ativo a tela onde mostrar os informes do jogador, desativada do inicio do jogo
		perderGUI.FindChild("_tempo").GetComponent<TextMesh>().text = "Tempo: "+ timeTotal;
		perderGUI.FindChild("_acertos").GetComponent<TextMesh>().text = "Acertos: "+ acertos;
		perderGUI.FindChild("_tentativas").GetComponent<TextMesh>().text = "Tentativas: "+ score;
		//Desativo bordinhas laranjas
		cartas_acertou.gameObject.SetActive(false);
		//Droppa os botões para que o jogador possa jogar novamente ou voltar ao jogo, já que desativei ele um pouco acima
		botoes.gameObject.SetActive(true);
		cartas.gameObject.SetActive(true);
	}
	
	//No Main acontece toda a função de tocar, selecionar, e ativar funções de acordo com os valores de acerto ou o que aconteceu na primeira jogada e na segunda.
	
	public virtual IEnumerator Main () {
		while(true){
			//Pega a posição da seleção, onde for selecionada será jogado na referencia do Ray
			if(habilitar == true)
			{
			// Raycast up to 100 units from the main camera through the mouse position.
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Check if the screen has been touched/clicked
			
			//Caso tenha sido clicado com o mouse e acertar a referencia do ray que é a posição que ele clicou
			if(Input.GetMouseButtonDown(0) &&  Physics.Raycast(ray, out hit, 100)){
				//Hit recebe o click do mouse, como visto na linha acima, que é referente a tudo só o [0] foi dito na cena
					//É sempre clicado só uma vez pois o modo Mouse Up, ou seja, apenas está desconsiderado e nao detecta mais se ficar constantemente pressionado
				//Caso nao for um botão, or seja, uma das 20 cartas 
				if(!(hit.transform.CompareTag("Botao"))) //Testa se é botão ou não, caso nao for o que tem na {} de baixo
			{
				// Unity's bool conversion treats a null or destroyed card as false. revealCardOne
				// is not waited on, but revealCardTwo is, so Main takes no clicks until the
				// comparison finishes.
				if(!matchOne){
					// Select the first card
					StartCoroutine(revealCardOne());
				} else {
					// Select the second card
					yield return StartCoroutine(revealCardTwo());
					// Were all the cards found?
					if(cardsLeft == 0){ //Caso tenha desativado as 20 cartas, já que foram descobertas, matchOne + matchTwo == 20, por tanto se for descoberto todas elas, ativo a função do game over do jogador
							//Game over jogador venceu, de acordo com toda a contagem que tá rolando dentro do Main do cardSelection e o cardGenerator
							gameWon();
					}
				}
			}
				//Os if abaixo verificam a posição da referencia do ray caso ele não tenha tocado em nenhuma carta por naquele momento.
				//Caso seja, referente aos limites onde estão os botões
			else {
					//Pega o nome dessa referencia do ray pela hit.transform.name, graças a essa função, onde a referencia é a posição do mouse na tela, 
					//Assim é feito a comparação deles com that, criado pelos escritores do jogo
					if(hit.transform.name == "Botao_r"){
						//Redireciona para o jogoimage caso for botão reset se nao for, seleciona o outro botão e executa a ação referente ao nome dele
						Advertisement.Show();
         				// The scene names must be in the build settings.
         				Application.LoadLevel("jogoMemoria");
					} else if(hit.transform.name == "Botao_m")
					{
						//Em caso do botão que quer voltar ao menu, redireciona para o menu do jogo.
						Advertisement.Show();
						Application.LoadLevel("MenuFases");
					}
			}
				// test para ver vitória ou derrota
			}
			//Pega a contagem das pontuações
			
			if(score <= 0) {
				// These checks run every frame once habilitar is set, so the end screen is set up
				// again each frame while the condition holds.
				gameLost();//Game over o jogador perdeu.
			} else if(acertos == 20){
				gameWon(); //Game over o jogador venceu.
			}
						
				}//Caso for falso, nao é para jogar nem confirmar nenhum toque da tela, pois não completou as funções iniciais do sistema.
				
			// Yields one frame per loop pass, so input is polled once per frame.
			yield return null;
		}
	}
}
