// The hit rules, with targets in a level's layers and snowballs the player throws.
using UnityEngine;
using Xunit;

public class EnemyTests
{
	class Receiver : MonoBehaviour
	{
		public string log = "";
		void Hit() { log += "hit "; }
		void Gone() { log += "gone "; }
	}

	static Enemy Target(string layer, int score, float x)
	{
		GameObject go = Art.Obj("Target" + score, GameObject.Find(layer).transform, x, 0f, 0f);
		Art.Box(go, 0.4f, 0.4f, 1f);
		go.AddComponent<Animation>();
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.deathScore = score;
		return enemy;
	}

	[Fact]
	public void HitRules()
	{
		Kit.Reset();
		Enemy front = null, back = null, still = null;
		Receiver rx = null;
		GameController game = Kit.Level("E01L00", () =>
		{
			rx = new GameObject("Receiver").AddComponent<Receiver>();
			// front and back are in line with the view's middle; one ball reaches both.
			front = Target("Plan1", 10, 0f);
			front.destroyTime = 5f;
			back = Target("Plan2", 100, 0f);
			still = Target("Plan1", 1000, 0.8f);
			still.isStatic = true;
			still.hitSound = Art.Sound("hit");
			still.gameObject.AddComponent<AudioSource>();
			front.messageObject = still.messageObject = rx.gameObject;
			front.messageHit = still.messageHit = "Hit";
			front.messageDestroy = "Gone";
		});

		// One ball, one hit: the front target takes it, the one behind is missed.
		Kit.ThrowAt(front.gameObject);
		Engine.Run(1f);
		Assert.Equal("10", game.scoreText.CommittedText);
		Assert.Equal("hit gone ", rx.log);
		Assert.True(front && back);

		// The dying front target lets the next ball through; it hits the back one.
		Kit.ThrowAt(back.gameObject);
		Engine.Step();
		Assert.Equal("110", game.scoreText.CommittedText);
		Assert.False(back);

		// A static target only sounds.
		Kit.ThrowAt(still.gameObject);
		Assert.True(still.audio.isPlaying && still.audio.clip.name == "hit");
		Assert.Equal("110", game.scoreText.CommittedText);
		Assert.Equal("hit gone ", rx.log);

		// Fall: down to local y -1 at 2 units/s, then FallStop removes it.
		still.Fall(2f, "fall", -1f);
		Engine.Run(0.25f);
		Assert.InRange(still.transform.localPosition.y, -0.55f, -0.45f);
		Engine.Run(0.3f);
		Assert.False(still);
		Assert.Empty(Engine.Errors);
	}
}
