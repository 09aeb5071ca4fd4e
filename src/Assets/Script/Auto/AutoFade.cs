// Fades the background in when the simulator quits and out when it starts.
public class AutoFade : AutoAlpha
{
	public void FadeIn()
	{
		ShowIMG();
	}

	public void FadeOut()
	{
		HideIMG();
	}
}
