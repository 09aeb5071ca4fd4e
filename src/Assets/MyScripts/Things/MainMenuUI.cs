using UnityEngine;

// The main menu; session is the page being shown.
public class MainMenuUI : MonoBehaviour
{
	/// <summary>
	/// Nothing in this class reads or changes session.
	/// </summary>
	public int	session;
}
