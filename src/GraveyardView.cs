using UnityEngine;

// The graveyard: a grave for each friend the score server knows (the player's own among them), best score first.
public class GraveyardView : AbstractView {
	public Transform grave;	// template: lblName, lblScore, hero, grave_base, grave_bottom, grave_top
	private ServerManager server;

	public override void onStart() {
		base.onStart();
		server = FindObjectOfType<ServerManager>();
		server.onFriendsLoad += showGraves;
		if (ServerManager.connected()) {
			server.loadFriendList();
		}
	}

	private void OnDestroy() {
		server.onFriendsLoad -= showGraves;
	}

	private void showGraves() {
		for (int i = 0; i < game.friends.Count; i++) {
			Friend f = game.friends[i];
			Vector3 pos = grave.position;
			pos.x += i * 2.5f;
			Transform t = Instantiate(grave, pos, Quaternion.identity) as Transform;
			t.parent = transform;
			t.name = "grave" + (i + 1);
			updateTextForTransform(t, "lblName", f.name);
			updateTextForTransform(t, "lblScore", f.score + "");
			updateImageForTransform(t, "hero", "portrait_" + f.type);
			showPiece(t, "base", f.grave_base);
			showPiece(t, "bottom", f.grave_bottom);
			showPiece(t, "top", f.grave_top);
		}
	}

	// the gravedigger's piece, or the default one where none was bought (-4)
	private void showPiece(Transform t, string type, int id) {
		Item item = game.tavern.getItemById(id, ShopView.SHOP_GRAVEDIGGER + "");
		updateImageForTransform(t, "grave_" + type, item != null ? item.icon : "grave_" + type + "_default");
	}

	private void openAchievements() {
		game.achievement.openAchievements(null);
	}

	private void openLeaderboards() {
		game.achievement.openLeaderboard(null);
	}
}
