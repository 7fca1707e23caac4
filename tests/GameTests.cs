// The game's jobs, played through the level "jogoMemoria" as the example builds it. The tests share the
// stand-in's one scene, so they stay in this one class, which xunit never runs in parallel with itself.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static GameObject[] Cards (){
		return GameObject.FindGameObjectsWithTag("Cards");
	}

	static void Click (GameObject target){
		Example.Command(FormattableString.Invariant($"click {target.transform.position.x} {target.transform.position.z}"));
	}

	[Fact]
	public void DealPutsTheTwentyCardsOnTheTwentyPlaces (){
		Example.Start();
		Example.Command("wait 0.2");
		GameObject[] cards = Cards();
		foreach (float x in Example.columns)
			foreach (float z in Example.rows)
				Assert.Single(cards, c => Math.Abs(c.transform.position.x - x) < 0.01f && Math.Abs(c.transform.position.z - z) < 0.01f);
		Assert.All(cards, c => Assert.Same(Example.selection.ElementosJogo, c.transform.parent.parent));
		Assert.All(cards, c => Assert.NotNull(c.transform.parent.FindChild("shadowPlane(Clone)")));
		Assert.All(cards.GroupBy(c => c.name), pair => Assert.Equal(2, pair.Count()));
		Assert.Equal(10, cards.GroupBy(c => c.name).Count());
		Assert.False(Example.generator.allCards);
	}
}
