using UnityEngine;
using System.Collections.Generic;

public class CoinManager : MonoBehaviour {
	private static CoinManager instance;

	public static CoinManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<CoinManager>();
			}
			return instance;
		}
	}

	// pickup prefab: CoinBehaviour, tk2dSprite, tk2dSpriteAnimator, BoxCollider2D (trigger), Rigidbody2D
	public Transform coin;
	private List<Transform> coins = new List<Transform>();
	private int[] items = {0, 1, 2, 4, 5, 6};

	void Awake() {
		instance = this;
	}

	// a slain enemy may drop coins: the chance grows with the weapon's gold luck and the combo
	public void checkSpawnCoins(Transform killed, int combo) {
		PlayerModel model = GameModel.GetInstance().player;
		if (Random.Range(0, 100) < 25 + model.goldLuck * 5 + combo) {
			int kind = combo >= 30 || Random.Range(0, 10) == 0 ? CoinBehaviour.GOLD : CoinBehaviour.SILVER;
			spawCoins(1 + Mathf.Min(combo / 10, 4), killed.position, kind);
		}
	}

	public void spawCoins(int count, Vector3 pos, int kind) {
		for (int i = 0; i < count; i++) {
			spawn(kind, pos);
		}
	}

	public void spawBigCoin(Vector3 pos, int goldAmount) {
		spawn(CoinBehaviour.BIG_GOLD, pos).goldAmount = goldAmount;
	}

	public void spawnFP(Vector3 pos) {
		spawn(CoinBehaviour.FAME_POINT, pos);
	}

	public void spawOrb(Vector3 pos) {
		spawn(CoinBehaviour.ORB, pos);
	}

	public void spawRandomItem(Vector3 pos) {
		spawn(items[Random.Range(0, items.Length)], pos);
	}

	// coins live under this object so that their collectCoin message reaches PlayerManager and GUIManager above it
	private CoinBehaviour spawn(int type, Vector3 pos) {
		foreach (Transform old in coins.FindAll(c => !c.gameObject.activeSelf)) {	// spent pickups
			Destroy(old.gameObject);
		}
		coins.RemoveAll(c => !c.gameObject.activeSelf);
		pos.z -= 0.5f;
		Transform t = Instantiate(coin, pos, Quaternion.identity) as Transform;
		t.parent = transform;
		coins.Add(t);
		CoinBehaviour cb = t.GetComponent<CoinBehaviour>();
		cb.setType(type);
		t.rigidbody2D.isKinematic = false;
		t.rigidbody2D.AddForce(new Vector2(Random.Range(-60f, 60f), Random.Range(150f, 250f)));
		return cb;
	}
}
