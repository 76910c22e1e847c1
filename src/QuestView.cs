using UnityEngine;
using System.Collections;

public class QuestView : AbstractView {
	public int timerDelta = 1;	// speed of the game-over star animations: 1, or 3 after a tap
	private bool busy;
	private bool flying;

	// rows quest1 (hero), quest2 (global), quest3 (boss): lblText, lblProgress, rank, done
	private void fill(int pos, QuestItem q, bool inRun) {
		Transform row = transform.FindChild("quest" + pos);
		bool none = q.id == 999;	// every quest of this kind is done
		updateTextForTransform(row, "lblText", none ? "" : q.getText());
		updateTextForTransform(row, "lblProgress", inRun && !none ? Mathf.Min(q.currentTierCount, q.getTierCount()) + "/" + q.getTierCount() : "");
		updateImageForTransform(row, "rank", "quest_rank" + q.getRank());
		row.FindChild("done").renderer.enabled = inRun && q.isCompleteInGame();
	}

	public void updateQuests(string character) {
		fill(1, game.quest.getCharQuest(character), false);
		fill(2, game.quest.getGlobalQuest(), false);
		fill(3, game.quest.getBossQuest(), false);
	}

	public void showInCharSelect() {
		updateQuests(Game.player);
	}

	public void showInGame() {
		for (int i = 1; i <= 3; i++) {
			fill(i, game.quest.getQuestByPos(i), true);
		}
	}

	public void showInGameOver() {
		gameObject.SetActive(true);
		showInGame();
		timerDelta = 1;
		busy = true;
		StartCoroutine(reward());
	}

	// a star flies from each quest completed in this run to the fame points, GameOverView adds them, the quest is replaced
	private IEnumerator reward() {
		for (int i = 1; i <= 3; i++) {
			if (game.quest.getQuestByPos(i).isCompleteInGame()) {
				flying = true;
				SoundManager.PlaySound(SoundManager.GameAudio.fameBlip);
				StarManager.Instance.showFameStars(transform.FindChild("quest" + i).FindChild("done").position);
				while (flying) {
					yield return null;
				}
				SendMessageUpwards("updateFP", i);
				yield return new WaitForSeconds(1.5f / timerDelta);
				if (i == 1) {
					game.quest.completeCharQuest(Game.player);
				} else if (i == 2) {
					game.quest.completeGlobalQuest();
				} else {
					game.quest.completeBossQuest();
				}
				fill(i, game.quest.getQuestByPos(i), false);
			}
		}
		yield return new WaitForSeconds(1f / timerDelta);
		busy = false;
		FindObjectOfType<GameOverView>().showConfirm();
	}

	public void starFinish() {
		flying = false;
	}

	public override void onUpdate() {
		if (busy && Input.GetMouseButtonDown(0)) {
			timerDelta = 3;
		}
	}
}
