/*
 * Every lifecycle callback here is overridden only to forward straight to the base View, so this
 * view behaves exactly like View.
 */
using UnityEngine;

public class BottomButtonView : View {

	private CoreLogic gamePlayLogic;
	private bool firstTimeActivate = false;

	protected override void Awake(){
		base.Awake();
	}

	protected override void Start(){
		base.Start();
	}

	public override void OnDisable(){
		base.OnDisable();
	}

	public override void OnEnable () {
		base.OnEnable();
	}
}
