// Stand-in for the Unity engine (the host program): the key codes the scripts read.
namespace UnityEngine
{
	public enum KeyCode
	{
		/// <summary>
		/// The members number 0, 1, 2 in the order listed, unlike Unity, where each key has its own
		/// fixed code (Backspace is 8), so casts between ints and KeyCode differ.
		/// </summary>
		None, Backspace, Tab, Return, Escape, Space, Insert, Delete, Minus, Equals, Semicolon, BackQuote,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPlus, KeypadMinus, KeypadEnter,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl
	}
}
