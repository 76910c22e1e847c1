// Stand-in for 2D Toolkit (tk2d) UI: buttons clicked by the host (SimulateClick) or by src (Press/Release); see README.
using System;
using UnityEngine;

public struct tk2dUITouch {
}

public class tk2dUIItem : MonoBehaviour {
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;
	bool isPressed;

	public bool IsPressed { get { return isPressed; } }

	bool live() {
		return enabled && gameObject.activeInHierarchy;
	}

	// the host's "click NAME": a touch down then up on the item
	public void SimulateClick() {
		if (Press(new tk2dUITouch())) Release();
	}

	public bool Press(tk2dUITouch touch) {
		if (isPressed || !live()) return false;
		isPressed = true;
		if (OnDown != null) OnDown();
		send(SendMessageOnDownMethodName);
		return true;
	}

	// up always ends a press; the click only while the item is still enabled and active
	public void Release() {
		if (!isPressed) return;
		isPressed = false;
		if (OnUp != null) OnUp();
		send(SendMessageOnUpMethodName);
		if (!live()) return;
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		send(SendMessageOnClickMethodName);
	}

	void send(string method) {
		if (sendMessageTarget != null && !string.IsNullOrEmpty(method)) sendMessageTarget.SendMessage(method, this);
	}
}

public class tk2dUIBaseItemControl : MonoBehaviour {
	public tk2dUIItem uiItem;
}

// Shows downStateGO while its item is pressed, upStateGO otherwise.
public class tk2dUIUpDownButton : tk2dUIBaseItemControl {
	public GameObject upStateGO;
	public GameObject downStateGO;

	void Start() {
		if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
		uiItem.OnDown += () => setState(true);
		uiItem.OnUp += () => setState(false);
		setState(false);
	}

	void setState(bool down) {
		if (upStateGO != null) upStateGO.SetActive(!down);
		if (downStateGO != null) downStateGO.SetActive(down);
	}
}

public class tk2dUIScrollableArea : MonoBehaviour {
	public float Value;
}
