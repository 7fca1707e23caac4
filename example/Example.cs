// Plays the Unity player's part in a console: builds the level "jogoMemoria" as its scene holds it, reads
// the commands "click X Z", "wait S" and "esc" from standard input, and prints the table after each one.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Build sets generator and selection again on every load of the level, so a reference kept from
/// before points at destroyed objects.
/// </summary>
public static class Example {
	// The 20 places of the table, as cardGenerator.cardLocations holds them: 4 rows of 5
	public static readonly float[] columns = { -3, -1.5f, 0, 1.5f, 3 };
	public static readonly float[] rows = { -0.1f, -1.7f, -3.3f, -4.9f };
	/// <summary>
	/// Card i is named names[i / 2], so each name goes on two cards: cards 0 and 1 are "gato",
	/// cards 18 and 19 are "porco".
	/// </summary>
	static readonly string[] names = { "gato", "cao", "pato", "sapo", "urso", "leao", "lobo", "vaca", "peixe", "porco" };

	// The scripts of the level loaded last
	public static cardGenerator generator;
	public static cardSelection selection;

	public static void Main (){
		Start();
		Print();
		string line;
		// Stops at the end of input or once a frame has set Player.quit.
		while (!Player.quit && (line = Console.ReadLine()) != null){
			Command(line);
			Print();
		}
	}

	public static void Start (){
		Player.levels["jogoMemoria"] = Build;
		Player.Load("jogoMemoria");
		// This first frame runs at time 0 and starts the new scripts, all Awake before any Start.
		Player.Frame();
	}

	public static void Command (string line){
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Invariant culture parses "1.5" with a dot in any locale; a word that is not a number
		// throws here, before the command is checked.
		float[] numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		// Click and escape need one frame, as input counts only in the frame after it is fed.
		int frames = 1;
		// X and Z go in as a screen point, which the camera maps onto the table's x and z. A wait
		// runs round(S / frameTime) frames: wait 9.93 is round(297.9) = 298.
		if (words.Length == 3 && words[0] == "click")
			Player.Click(numbers[0], numbers[1]);
		else if (words.Length == 2 && words[0] == "wait")
			frames = (int)Math.Round(numbers[0] / Player.frameTime);
		else if (words.Length == 1 && words[0] == "esc")
			Player.Press(KeyCode.Escape);
		else {
			Console.WriteLine("commands: click X Z, wait S, esc");
			return;
		}
		// A wait ends early once a frame quits; a level loaded during it goes on from time 0.
		for (; frames > 0 && !Player.quit; frames--)
			Player.Frame();
	}

	// A card face up by its name, face down as ##, an empty place as --
	public static string Table (){
		StringBuilder table = new StringBuilder();
		foreach (float z in rows){
			foreach (float x in columns){
				// Only active objects are found, so a card under an inactive parent shows as --;
				// the 0.01 margin absorbs float error from adding parent and local positions.
				GameObject card = GameObject.FindGameObjectsWithTag("Cards").FirstOrDefault(c => Math.Abs(c.transform.position.x - x) < 0.01f && Math.Abs(c.transform.position.z - z) < 0.01f);
				string place = card == null ? "--" : card.GetComponent<Animation>().lastPlayed == "reveal" ? card.name.Replace("(Clone)", "") : "##";
				table.Append(place.PadRight(7));
			}
			table.AppendLine();
		}
		return table.ToString();
	}

	static void Print (){
		Console.WriteLine("time " + Time.timeSinceLevelLoad.ToString("0.00", CultureInfo.InvariantCulture));
		// Another level, such as one that loads empty, prints only its name, since selection then
		// holds destroyed objects.
		if (Application.loadedLevelName != "jogoMemoria"){
			Console.WriteLine("level " + Application.loadedLevelName);
			return;
		}
		Console.WriteLine("timeGUI " + selection.timeGUI.text + "   scoreGUI " + selection.scoreGUI.text);
		Console.Write(Table());
		foreach (Transform screen in new[] { selection.ganharGUI, selection.perderGUI })
			if (screen.gameObject.activeInHierarchy)
				Console.WriteLine(screen.name + ": " + string.Join(" | ", new[] { "_tempo", "_acertos", "_tentativas" }.Select(n => screen.FindChild(n).GetComponent<TextMesh>().text)));
		if (selection.botoes.gameObject.activeInHierarchy)
			foreach (string button in new[] { "Botao_r", "Botao_m" }){
				Vector3 point = selection.botoes.FindChild(button).position;
				Console.WriteLine(FormattableString.Invariant($"{button} at {point.x} {point.z}"));
			}
	}

	// The level "jogoMemoria", as its scene holds it
	static void Build (){
		// The ray of a click starts at the camera's y of 10 and goes down.
		Make("Main Camera", null, 0, 10, -2.5f, "MainCamera").AddComponent<Camera>();
		GameObject elementos = Make("ElementosJogo", null, 0, 0, 0);
		GameObject allCards = Make("allCards", null, 0, 0, 8);
		GameObject bordas = Make("cartas_acertou", null, 0, 0, 0);
		for (int i = 0; i < 20; i++){
			// All cards start stacked at (0, 0, 8), off the 20 places, so Table shows none of them
			// until they are moved.
			GameObject card = Make(names[i / 2], allCards, 0, 0, 8, "Cards");
			Animation animation = card.AddComponent<Animation>();
			animation.AddClip(new AnimationClip { length = 0.5f }, "reveal");
			animation.AddClip(new AnimationClip { length = 0.5f }, "hide");
			// A click within 0.5 in x and 0.7 in z of a card's centre hits it; places lie 1.5
			// apart in x and 1.6 in z, so no two card boxes overlap.
			card.AddComponent<BoxCollider>().size = new Vector3(1, 0.1f, 1.4f);
			card.AddComponent<cardReveal>();
			Make(names[i / 2] + "(Clone)", bordas, 0, 0, 0, "CardsAcertou");
		}
		GameObject shadowPlane = Make("shadowPlane", null, 0, 0, 0);
		shadowPlane.AddComponent<Renderer>();
		GameObject botoes = Make("botoes", null, 0, 0, 0);
		// Button boxes span x -2.5 to -0.5 and 0.5 to 2.5, z 1 to 2, clear of the top card row;
		// rays pass them while botoes is inactive.
		foreach (string button in new[] { "Botao_r", "Botao_m" })
			Make(button, botoes, button == "Botao_r" ? -1.5f : 1.5f, 0, 1.5f, "Botao").AddComponent<BoxCollider>().size = new Vector3(2, 0.1f, 1);
		botoes.SetActive(false);
		GameObject cartas = Make("cartas", null, 0, 0, 0);
		cartas.SetActive(false);
		GameObject sons = Make("sons", null, 0, 0, 0);

		// These fields are filled before the scripts run, since Awake and Start come only with the
		// next Frame.
		GameObject jogo = Make("jogo", null, 0, 0, 0);
		generator = jogo.AddComponent<cardGenerator>();
		generator.allCards = allCards;
		generator.parentObject = Make("parentObject", null, 0, 0, 0);
		generator.shadowPlane = shadowPlane;
		generator.Elemento_jogo = elementos;
		selection = jogo.AddComponent<cardSelection>();
		selection.particlePoof = Make("particlePoof", null, 0, 0, 0);
		selection.matchSound = sons.AddComponent<AudioSource>();
		selection.cardFlipUp = sons.AddComponent<AudioSource>();
		selection.cardFlipDown = sons.AddComponent<AudioSource>();
		selection.timeGUI = Text("timeGUI", null, "0");
		selection.scoreGUI = Text("scoreGUI", null, "20");
		selection.ElementosJogo = elementos.transform;
		selection.botoes = botoes.transform;
		selection.cartas = cartas.transform;
		selection.ganharGUI = GameOver("ganharGUI");
		selection.perderGUI = GameOver("perderGUI");
		selection.cartas_acertou = bordas.transform;
	}

	static GameObject Make (string name, GameObject parent, float x, float y, float z, string tag = "Untagged"){
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static TextMesh Text (string name, GameObject parent, string text){
		TextMesh mesh = Make(name, parent, 0, 0, 0).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// A game over screen, inactive, with its three texts
	static Transform GameOver (string name){
		GameObject screen = Make(name, null, 0, 0, 0);
		foreach (string text in new[] { "_tempo", "_acertos", "_tentativas" })
			Text(text, screen, "");
		screen.SetActive(false);
		return screen.transform;
	}
}
