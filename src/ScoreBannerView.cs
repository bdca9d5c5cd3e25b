/*
 * When enabled after at least one game this session, shows the first banner in array order whose
 * CheckIfIsAvailable returns true, and disabling the view hides all of them.
 */
using UnityEngine;

public class ScoreBannerView : View
{
	[Space(30)]
	public Banner[] banners;

	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
		for (int i = 0; i < banners.Length; i++) {
			banners [i].gameObject.SetActive (false);
		}
	}

	public override void OnEnable ()
	{
		if (GameDataSingleton.GetInstance.GamesPlayedSession > 0) {
			for(int i = 0; i < banners.Length; i++){
				// Order matters: checks can change saved data, and banners after the first
				// available one are not checked at all.
				if (banners[i].CheckIfIsAvailable()) {
					banners [i].gameObject.SetActive (true);
					break;
				}
			}
		}
	}
}
