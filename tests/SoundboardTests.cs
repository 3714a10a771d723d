/*
 * Tests the soundboard through the example Scene. Each test loads a fresh scene, feeds it frames
 * of touches and keys, and checks the numbers Show prints for named textures and playing clips.
 * Screen y grows upward from the bottom, so an item at the top of a 800-pixel screen has a large
 * y.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, through the example's scene and frames, then the rules the jobs rest on.
public class SoundboardTests
{
	static Scene Load (){
		// PlayerPrefs is pointed at a temp file and deleted, so each test begins as the first
		// launch.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "soundboard-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		return new Scene();
	}

	// x, y, width, height, r, g, b, a of a texture's line in show, or null when it is not shown.
	static float[] Seen (Scene scene, string name){
		// Matching on the name plus a space keeps "item1" from matching the "item10" line.
		string line = scene.Show().Split('\n').FirstOrDefault(shown => shown.StartsWith(name + " "));
		// The name is skipped, leaving x, y, width, height and then r, g, b, a as indexes 0 to 7.
		return line == null ? null : line.Split(' ').Skip(1).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
	}

	static void Tap (Scene scene, float x, float y){
		scene.Frame(TouchPhase.Began, x, y);
		scene.Frame(TouchPhase.Ended, x, y);
	}

	[Fact]
	public void BackgroundFillsTheScreen (){
		Assert.Equal(new float[]{ 0, 0, 480, 800 }, Seen(Load(), "background").Take(4));
	}

	[Fact]
	public void EscapeQuits (){
		Scene scene = Load();
		scene.Frame();
		Assert.False(scene.quit);
		scene.Frame(escape: true);
		Assert.True(scene.quit);
	}

	[Fact]
	public void ListIsLaidOutUnderTheLogo (){
		Scene scene = Load();
		scene.Frame();
		// The logo fills the top 96 pixels, since 704 + 96 = 800.
		Assert.Equal(new float[]{ 0, 704, 480, 96 }, Seen(scene, "logo").Take(4));
		float top = Seen(scene, "item1")[1];
		for (int item = 1; item <= 10; item++)
			Assert.Equal(top - 96 * (item - 1), Seen(scene, "item" + item)[1]);
		for (int sound = 0; sound < scene.table.soundTexture.Length; sound++){
			float[] seen = Seen(scene, "sound" + (sound + 1));
			Assert.Equal(Seen(scene, "item" + scene.table.soundsItemNum[sound])[1], seen[1]);
			// Index 7 is alpha, so every sound starts out hidden at the height of its own item.
			Assert.Equal(0, seen[7]);
		}
	}

	[Fact]
	public void DragScrollsStopsPastItsLimitAndEasesBack (){
		Scene scene = Load();
		scene.Frame();
		float top = Seen(scene, "item1")[1];
		scene.Frame(TouchPhase.Began, 40, 100);
		scene.Frame(TouchPhase.Moved, 40, 300);
		// A 200-pixel drag up moves the list by exactly 200.
		Assert.Equal(top + 200, Seen(scene, "item1")[1]);
		scene.Frame(TouchPhase.Moved, 40, 700);
		scene.Frame(TouchPhase.Moved, 40, 790);
		// The finger travels 690 pixels in all, but the list moves only 600, so dragging stops
		// past its limit.
		Assert.Equal(top + 600, Seen(scene, "item1")[1]);
		scene.Frame(TouchPhase.Ended, 40, 790);
		scene.Wait(60);
		float last = Seen(scene, "item10")[1];
		// After 60 frames (1.5 s) the list has eased back, leaving the last item within 10 pixels
		// below y 96.
		Assert.InRange(last, 96 - 10, 96);

		scene.Frame(TouchPhase.Began, 40, 700);
		scene.Frame(TouchPhase.Moved, 40, 100);
		scene.Frame(TouchPhase.Moved, 40, 10);
		// The same 600-pixel limit holds when dragging down.
		Assert.Equal(last - 600, Seen(scene, "item10")[1]);
		scene.Frame(TouchPhase.Ended, 40, 10);
		scene.Wait(60);
		Assert.Equal(top, Seen(scene, "item1")[1]);
	}

	[Fact]
	public void TappingAnItemOpensAndClosesItsSounds (){
		Scene scene = Load();
		scene.Frame();
		float top = Seen(scene, "item1")[1];
		// y 680 falls inside item 1, the top item.
		scene.Frame(TouchPhase.Began, 40, 680);
		// On Began the item takes colorTouch, and on Ended it goes back to colorStart.
		Assert.Equal(new float[]{ 1, 0.8f, 0.2f, 1 }, Seen(scene, "item1").Skip(4));
		scene.Frame(TouchPhase.Ended, 40, 680);
		Assert.Equal(new float[]{ 1, 1, 1, 1 }, Seen(scene, "item1").Skip(4));
		scene.Wait(30);
		// After 30 frames, item 1's two sounds sit 60 and 120 below it, and item 2 is pushed down
		// by those 120 pixels.
		Assert.Equal(new float[]{ top - 60, top - 120, top - 96 - 120 }, new []{ Seen(scene, "sound1")[1], Seen(scene, "sound2")[1], Seen(scene, "item2")[1] });
		Assert.Equal(1, Seen(scene, "sound2")[7]);

		Tap(scene, 40, 680);
		scene.Wait(30);
		Assert.Equal(new float[]{ top, top, top - 96 }, new []{ Seen(scene, "sound1")[1], Seen(scene, "sound2")[1], Seen(scene, "item2")[1] });
		// Once the sounds are closed, alpha is at or below zero.
		Assert.True(Seen(scene, "sound2")[7] <= 0);

		// An item that owns no sounds, before one that does, stays shut.
		scene.table.soundsItemNum[0] = scene.table.soundsItemNum[1] = 2;
		Tap(scene, 40, 680);
		scene.Wait(30);
		Assert.Equal(top - 96, Seen(scene, "item2")[1]);
	}

	[Fact]
	public void TapThatEndsADragTogglesNothingButJitterStillTaps (){
		Scene scene = Load();
		scene.Frame();
		scene.Frame(TouchPhase.Began, 40, 680);
		// A 30-pixel move counts as a drag, so ending the touch opens nothing.
		scene.Frame(TouchPhase.Moved, 40, 650);
		scene.Frame(TouchPhase.Ended, 40, 650);
		scene.Wait(30);
		Assert.Equal(Seen(scene, "item1")[1], Seen(scene, "sound1")[1]);

		scene.Frame(TouchPhase.Began, 40, 680);
		// A 10-pixel move still counts as a tap.
		scene.Frame(TouchPhase.Moved, 40, 670);
		scene.Frame(TouchPhase.Ended, 40, 670);
		scene.Wait(30);
		Assert.Equal(Seen(scene, "item1")[1] - 60, Seen(scene, "sound1")[1]);
	}

	[Fact]
	public void TappingASoundPlaysItsClipAloneAndTappingItAgainStopsIt (){
		Scene scene = Load();
		scene.Frame();
		Tap(scene, 40, 680);
		scene.Wait(30);
		// With item 1 open, y 600 falls inside sound 1 and y 545 inside sound 2.
		Tap(scene, 40, 600);
		Assert.EndsWith("\nplaying clip1", scene.Show());
		Tap(scene, 40, 545);
		Assert.EndsWith("\nplaying clip2", scene.Show());
		// Only one clip plays at a time.
		Assert.DoesNotContain("clip1", scene.Show());
		Tap(scene, 40, 545);
		Assert.DoesNotContain("playing", scene.Show());
	}

	[Fact]
	public void RatePromptShowsAtTheBottomOnTheLaunchAfterEveryThird (){
		// This Load is launch 1, and each new Scene after it is one more launch.
		Load();
		for (int launch = 2; launch <= 7; launch++){
			Scene scene = new Scene();
			scene.Frame();
			Assert.Equal(launch == 4 || launch == 7, Seen(scene, "message") != null);
			if (launch == 4)
				Assert.Equal(new float[]{ 80, 160, 240, 320 }, new []{ "message", "yes", "no", "never" }.Select(name => Seen(scene, name)[1]));
		}
	}

	[Fact]
	public void TappingTheInfoBadgeTucksItIntoTheCornerAndBack (){
		Scene scene = Load();
		scene.Wait(60);
		// The badge is 320 pixels square and centred on the screen: 240 − 160 = 80 and 400 − 160 =
		// 240.
		Assert.Equal(new float[]{ 80, 240, 320, 320 }, Seen(scene, "info").Take(4));
		Tap(scene, 240, 400);
		scene.Wait(60);
		// Tucked away, only a 36-pixel square stays on screen, since 480 − 444 = 36 and −284 + 320
		// = 36.
		Assert.Equal(new float[]{ 444, -284 }, Seen(scene, "info").Take(2));
		// A tap at 470, 20 lands inside that visible corner.
		Tap(scene, 470, 20);
		scene.Wait(60);
		Assert.Equal(new float[]{ 80, 240 }, Seen(scene, "info").Take(2));
	}
}
