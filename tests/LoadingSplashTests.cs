/*
 * Checks that the splash bar eases toward full, closing 0.75/60 of the remaining gap each frame.
 * Parallel runs are disabled for the whole assembly, because all engine state is static.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoadingSplashTests
{
	[Fact]
	public void BarClosesItsGapToFullEachFrame()
	{
		Engine.SceneBuilder = Program.Build;
		Application.LoadLevel(0);
		Engine.Step();
		Image loadingBar = GameObject.Find("LoadingBar").GetComponent<Image>();
		float before = loadingBar.fillAmount;
		Engine.Step();
		// From an empty bar, one frame gives 0 + 1 × 0.75 / 60 = 0.0125, compared to five decimal
		// places.
		Assert.Equal(before + (1 - before) * 0.75f / 60, loadingBar.fillAmount, 5);
		// Another 1800 frames shrink the gap by a factor of 0.9875^1800, so the bar ends between
		// 0.99 and 1.
		Engine.Run(30);
		Assert.InRange(loadingBar.fillAmount, 0.99f, 1f);
	}
}
