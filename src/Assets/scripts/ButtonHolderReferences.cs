/*
 * Exposes an inspector-set list of ButtonHolders statically. The first instance to Awake becomes
 * the instance and later ones only log an error. The property returns null until an instance has
 * awoken.
 */
using UnityEngine;

public class ButtonHolderReferences : MonoBehaviour
{
	private static ButtonHolderReferences instance;

	[SerializeField]
	private ButtonHolder[] g_buttonHoldersInScene;

	public static ButtonHolder[] buttonHoldersInScene
	{
		get
		{
			if (instance == null)
			{
				return null;
			}
			return instance.g_buttonHoldersInScene;
		}
	}

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogError("There are more than one ButtonHolderReference Scripts in Scene. Please fix.");
		}
	}
}
