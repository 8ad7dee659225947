/*
 * Base for menu windows: Init looks up the shared WindowManager and wires the back button to its
 * GoBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseWindow : MonoBehaviour
{
	internal WindowManager manager;
	
	public Button backButton;
	public float targetPosition = -25f;

	public virtual void Init()
	{
		manager = WindowManager.instance;

		backButton.onClick.AddListener(() => {
			GoBack();
		});
	}

	void GoBack()
	{
		manager.GoBack();
	}
}
