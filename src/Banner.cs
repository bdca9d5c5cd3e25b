using UnityEngine;

/// <summary>
/// Banners start hidden; a view enables one when CheckIfIsAvailable returns true.
/// </summary>
public abstract class Banner : MonoBehaviour {

	protected virtual void Awake(){
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Checks if is available.
	/// </summary>
	/// <returns><c>true</c>, if is available was checked, <c>false</c> otherwise.</returns>
	public abstract bool CheckIfIsAvailable ();

	/// <summary>
	/// Banners the action.
	/// </summary>
	public abstract void BannerAction ();
}
