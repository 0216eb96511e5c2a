/*
 * Keeps the player's actions and the one now current, found by type: Start picks Idle, and
 * choosing Die also disables the controller.
 */
using UnityEngine;

public enum ActionTypes { Idle, Move, Attack, Hit, Die }

[System.Serializable]
public class PlayerAction {
	public ActionTypes actionType;
	public float activationDistance;
}

[System.Serializable]
public class PlayerDirector {
	public PlayerAction currentAction;
}

[System.Serializable]
public class PlayerController : MonoBehaviour {
	public PlayerAction[] actions;
	public InputManager inputManager;
	public PlayerDirector playerDirector = new PlayerDirector();
	
	public virtual void Start () {
		RequestActionByID(ActionTypes.Idle);
	}
	
	public virtual int GetActionIndexByID (ActionTypes actionType) {
		for (int i = 0; i < actions.Length; i++)
			if (actions[i].actionType == actionType) return i;
		// -1 means no action of that type; with one action per type, the first match is the only
		// one.
		return -1;
	}
	
	public virtual void RequestActionByID (ActionTypes actionType) {
		// The chosen action is shared by reference with the actions array, not copied.
		playerDirector.currentAction = actions[GetActionIndexByID(actionType)];
		// A dead player takes no more orders until PlayerParameters resurrects it.
		if (actionType == ActionTypes.Die) enabled = false;
	}
}
