/*
 * Calls CommonManager's static helpers directly on objects built by Host, with no scene loaded.
 * Each test first sets the static fields a helper reads, such as levelsComplete or the
 * button-stack settings, then reads the result from PlayerPrefs, RectTransforms, Animators or the
 * hierarchy.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>CommonManager's shared helpers, Drag and SortingLayerOrder.</summary>
public class HelpersTests : GameTest
{
	[Fact]
	public void UpdateLevelsMarksTheFinishedLevelAndKeepsTheOthers()
	{
		CommonManager.levelsComplete = new string[18];
		CommonManager.UpdateLevels(3);
		// Level is saved as one character per level, 18 here; marking level 0 keeps level 3 set.
		Assert.Equal("000100000000000000", PlayerPrefs.GetString("Level"));
		CommonManager.UpdateLevels(0);
		Assert.Equal("100100000000000000", PlayerPrefs.GetString("Level"));
	}

	[Fact]
	public void GenerateMoneyIsGreedyFromTheLargestNote()
	{
		GameObject note = Host.Obj("Note");
		note.SetActive(false);
		// 35 from notes of 1, 5 and 10: three 10s leave 5, one 5 leaves 0, giving four notes named
		// by value, each active under Notes although the template is inactive.
		GameObject[] notes = CommonManager.GenerateMoney(35, note, Host.Sprites("Note", 3), new[] { 1, 5, 10 }, Host.Obj("Notes").transform);
		Assert.Equal(new[] { "10", "10", "10", "5" }, notes.Select(n => n.name));
		Assert.True(notes.All(n => n.activeSelf && n.transform.parent.name == "Notes"));
	}

	[Fact]
	public void ButtonStackShrinksButtonsThatDoNotFitAndSpacesThem()
	{
		CommonManager.panel3 = Host.Obj("Panel3");
		((RectTransform)CommonManager.panel3.transform).sizeDelta = new Vector2(300, 300);
		CommonManager.resize = Host.Obj("Resize");
		CommonManager.parentStartY = 10;
		CommonManager.Btns = Host.Objs(3);
		foreach (GameObject b in CommonManager.Btns) ((RectTransform)b.transform).sizeDelta = new Vector2(200, 100);
		// 300 minus 77 minus 12 leaves 211; three 100-high buttons do not fit, so each shrinks to
		// the largest whole height that does, 211 / 3 rounded down to 70, and they stack down from
		// the top with btnSpace between.
		CommonManager.checkHeight();
		RectTransform[] rects = CommonManager.Btns.Select(b => (RectTransform)b.transform).ToArray();
		float height = rects[0].rect.height;
		Assert.True(3 * height <= 300 - 77 - 12);
		Assert.True(3 * (height + 1) > 300 - 77 - 12);
		Assert.Equal(-height / 2, rects[0].localPosition.y);
		Assert.Equal(rects[0].localPosition.y - height - CommonManager.btnSpace, rects[1].localPosition.y, 3);
		Assert.Equal(rects[1].localPosition.y - height - CommonManager.btnSpace, rects[2].localPosition.y, 3);
	}

	[Fact]
	public void SpritesEyesAndRandomOrders()
	{
		GameObject g = Host.Obj("Shoe");
		// A 2:1 sprite gives a 130 by 65 size.
		CommonManager.SetSpriteG(g, Sprite.Blank("Wide", 2, 1), null, null, null);
		Assert.Equal(new Vector2(130, 65), ((RectTransform)g.transform).sizeDelta);

		Animator eyes = g.GetComponent<Animator>();
		// Asking for the state already playing does not replay it, so two Blink calls play once.
		CommonManager.EyeControl(eyes, "Blink");
		CommonManager.EyeControl(eyes, "Blink");
		Assert.Equal(1, eyes.playCount);
		CommonManager.EyeControl(eyes, "Open");
		Assert.Equal("Open", eyes.state);

		// The first ten entries are 0 to 9 in some order; the last two of the twelve are not
		// checked.
		int[] order = CommonManager.GenerateRandArray1(new int[12], 10);
		Assert.Equal(Enumerable.Range(0, 10), order.Take(10).OrderBy(i => i));
	}

	[Fact]
	public void DragFollowsTheMouseToTheFrontAndParticlesDrawInTheirLayer()
	{
		GameObject parent = Host.Obj("Parent");
		Drag drag = Host.Obj("Dragged", parent).AddComponent<Drag>();
		Host.Obj("Other", parent);
		Input.mousePosition = new Vector3(3, 4, 0);
		// onDrag moves the object to the mouse and makes it the last sibling, so it draws in
		// front.
		drag.onDrag();
		Assert.Equal(new Vector3(3, 4, 0), drag.transform.position);
		Assert.Same(drag.transform, parent.transform.GetChild(1));

		GameObject particles = new GameObject("Particles");
		Renderer renderer = particles.AddComponent<Renderer>();
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<SortingLayerOrder>();
		Engine.Frame();
		Assert.Equal("Particle", renderer.sortingLayerName);
	}
}
