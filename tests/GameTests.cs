// What the game does, played through the level "jogoMemoria" as the example builds it. The tests share the
// stand-in's one scene, so they stay in this one class, which xunit never runs in parallel with itself.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts with Example.Start, which reloads the level and destroys whatever the test
/// before left, so no test depends on another's order.
/// </summary>
public class GameTests {
	static GameObject[] Cards (){
		return GameObject.FindGameObjectsWithTag("Cards");
	}

	/// <summary>
	/// Invariant formatting writes the dot that Command parses; the click runs one frame.
	/// </summary>
	static void Click (GameObject target){
		Example.Command(FormattableString.Invariant($"click {target.transform.position.x} {target.transform.position.z}"));
	}

	static string Text (Transform screen, string child){
		return screen.FindChild(child).GetComponent<TextMesh>().text;
	}

	// From 10 s on, when clicks count
	static GameObject[] Play (){
		// The start frame is at time 0 and wait 10 runs 300 more, the last at 300/30 = 10.0 s.
		Example.Start();
		Example.Command("wait 10");
		return Cards();
	}

	/// <summary>
	/// Each name is on two cards, so the ten groups give ten pairs, twenty clicks and a 1 s wait
	/// after each pair.
	/// </summary>
	static void FindAllPairs (GameObject[] cards){
		foreach (IGrouping<string, GameObject> pair in cards.GroupBy(c => c.name)){
			Click(pair.First());
			Click(pair.Last());
			Example.Command("wait 1");
		}
	}

	[Fact]
	public void DealPutsTheTwentyCardsOnTheTwentyPlaces (){
		Example.Start();
		Example.Command("wait 0.2");
		GameObject[] cards = Cards();
		foreach (float x in Example.columns)
			foreach (float z in Example.rows)
				Assert.Single(cards, c => Math.Abs(c.transform.position.x - x) < 0.01f && Math.Abs(c.transform.position.z - z) < 0.01f);
		// A card's grandparent should be ElementosJogo, and its parent should hold a shadow plane
		// clone.
		Assert.All(cards, c => Assert.Same(Example.selection.ElementosJogo, c.transform.parent.parent));
		Assert.All(cards, c => Assert.NotNull(c.transform.parent.FindChild("shadowPlane(Clone)")));
		Assert.All(cards.GroupBy(c => c.name), pair => Assert.Equal(2, pair.Count()));
		Assert.Equal(10, cards.GroupBy(c => c.name).Count());
		// allCards converts to false once destroyed.
		Assert.False(Example.generator.allCards);
	}

	[Fact]
	public void PreviewShowsEveryCardThenHidesItBefore10Seconds (){
		Example.Start();
		Example.Command("wait 1.1");
		// wait 1.1 runs 33 frames, to exactly 1.1 s.
		Assert.All(Cards(), c => Assert.Equal("reveal", c.GetComponent<Animation>().lastPlayed));
		// round(8.86 * 30) = 266 frames bring the last frame to 299/30 ≈ 9.97 s, just before 10.
		Example.Command("wait 8.86");
		Assert.All(Cards(), c => Assert.Equal("hide", c.GetComponent<Animation>().lastPlayed));
		Assert.All(Cards(), c => Assert.True(c.transform.parent.FindChild("shadowPlane(Clone)").GetComponent<Renderer>().enabled));
		Assert.All(Cards(), c => Assert.Null(c.GetComponent<cardReveal>()));
	}

	[Fact]
	public void ClockStartsAt10SecondsAndEscapeQuits (){
		Example.Start();
		Example.Command("wait 9.93");
		GameObject card = Cards()[0];
		// After 298 frames this click lands at 299/30 ≈ 9.97 s; wait 2.04 then runs 61 frames to
		// 12.0 s.
		Click(card);
		Example.Command("wait 2.04");
		Assert.Equal("hide", card.GetComponent<Animation>().lastPlayed);
		Assert.Equal("4", Example.selection.timeGUI.text);
		Example.Command("esc");
		Assert.True(Player.quit);
	}

	[Fact]
	public void PairFoundLeavesTheTableAndLightsItsBorders (){
		GameObject[] pair = Play().Where(c => c.name == Cards()[0].name).ToArray();
		Click(pair[0]);
		Click(pair[1]);
		Example.Command("wait 1");
		Click(pair[0]);
		Click(pair[1]);
		Example.Command("wait 6");
		Assert.Equal(18, Example.selection.cardsLeft);
		Assert.Equal("20", Example.selection.scoreGUI.text);
		// Both cards convert to false once destroyed.
		Assert.False(pair[0] || pair[1]);
		Assert.All(Example.selection.uniCard, b => Assert.Equal(b.name == pair[0].name, b.activeInHierarchy));
	}

	[Fact]
	public void PairMissedTurnsBackAndCostsAPoint (){
		GameObject[] cards = Play();
		GameObject one = cards[0], other = cards.First(c => c.name != one.name);
		Click(one);
		// The same card clicked twice should leave the score alone and stay selected as matchOne.
		Click(one);
		Example.Command("wait 1");
		Assert.Equal("20", Example.selection.scoreGUI.text);
		Assert.Same(one, Example.selection.matchOne);
		Click(other);
		Example.Command("wait 2");
		Assert.Equal("hide", one.GetComponent<Animation>().lastPlayed);
		Assert.Equal("hide", other.GetComponent<Animation>().lastPlayed);
		Assert.Equal("19", Example.selection.scoreGUI.text);
	}

	[Fact]
	public void AllTenPairsFoundShowTheWinScreen (){
		FindAllPairs(Play());
		cardSelection game = Example.selection;
		Assert.False(game.ElementosJogo.gameObject.activeInHierarchy);
		Assert.True(game.ganharGUI.gameObject.activeInHierarchy);
		Assert.StartsWith("Tempo: ", Text(game.ganharGUI, "_tempo"));
		Assert.Equal("Acertos: 10", Text(game.ganharGUI, "_acertos"));
		Assert.Equal("Tentativas: 20", Text(game.ganharGUI, "_tentativas"));
		Assert.True(game.botoes.gameObject.activeInHierarchy && game.cartas.gameObject.activeInHierarchy);
		Assert.False(game.cartas_acertou.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TwentyPairsMissedShowTheLoseScreen (){
		GameObject[] cards = Play();
		GameObject one = cards[0], other = cards.First(c => c.name != one.name);
		// Twenty misses of the same two cards, 2 s apart.
		for (int i = 0; i < 20; i++){
			Click(one);
			Click(other);
			Example.Command("wait 2");
		}
		Assert.True(Example.selection.perderGUI.gameObject.activeInHierarchy);
		Assert.Equal("Acertos: 0", Text(Example.selection.perderGUI, "_acertos"));
		Assert.Equal("Tentativas: 0", Text(Example.selection.perderGUI, "_tentativas"));
	}

	[Fact]
	public void ButtonsDealAgainOrLoadTheMenu (){
		FindAllPairs(Play());
		cardSelection game = Example.selection;
		Click(game.botoes.FindChild("Botao_r").gameObject);
		// LoadLevel takes effect at the end of the click's frame, so the new load has already
		// reset time and rebuilt selection.
		Assert.Equal("jogoMemoria", Application.loadedLevelName);
		Assert.NotSame(game, Example.selection);
		Assert.True(Time.timeSinceLevelLoad < 0.1f);
		Example.Command("wait 0.2");
		Assert.Equal(20, Cards().Length);
		Assert.All(Cards(), c => Assert.Null(c.GetComponent<Animation>().lastPlayed));
		// Together, 0.2 and 9.8 s give 300 frames after the reload, so FindAllPairs clicks from
		// 10.0 s on.
		Example.Command("wait 9.8");
		FindAllPairs(Cards());
		Click(Example.selection.botoes.FindChild("Botao_m").gameObject);
		// MenuFases has no builder, so it loads empty.
		Assert.Equal("MenuFases", Application.loadedLevelName);
	}
}
