using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolbeRix.Extensions
{
	/// <summary>
	/// Shortcuts on GameObject used by every scene: position, sprite, alpha, drag and the timed
	/// moves, scales and fades, which run on the frames through a Tween added to the object.
	/// </summary>
	public static class ExtensionMethods
	{
		/// <summary>Moves the object from from's position to to's, then calls method on target.</summary>
		public static void moveTo(this GameObject obj, GameObject from, GameObject to, float time, GameObject target = null, string method = null)
		{
			Vector3 start = from.GetPosition();
			Vector3 end = to.GetPosition();
			obj.Tween("move", time, t => obj.SetPosition(Vector3.Lerp(start, end, t)), () =>
			{
				if (target != null)
				{
					target.SendMessage(method);
				}
			});
		}

		public static void scaleTo(this GameObject obj, float x, float y, float z, float time)
		{
			Vector3 start = obj.transform.localScale;
			Vector3 end = new Vector3(x, y, z);
			obj.Tween("scale", time, t => obj.transform.localScale = Vector3.Lerp(start, end, t), null);
		}

		/// <summary>Shows the object and scales it evenly from one scale to the other.</summary>
		public static void popUp(this GameObject obj, float fromScale, float toScale, float time)
		{
			obj.SetActive(true);
			obj.Tween("scale", time, t => obj.SetScale(fromScale + (toScale - fromScale) * t), null);
		}

		public static void FadeTo(this GameObject obj, float fromAlpha, float toAlpha, float time)
		{
			obj.Tween("fade", time, t => obj.setAlpha(fromAlpha + (toAlpha - fromAlpha) * t), null);
		}

		/// <summary>Plays the state on the object's Animator; enable turns the Animator on first.</summary>
		public static void Play(this GameObject obj, string state, bool enable = false)
		{
			Animator animator = obj.GetComponent<Animator>();
			if (enable)
			{
				animator.enabled = true;
			}
			animator.Play(state);
		}

		/// <summary>Puts the sprite on the Image; resize also sizes the object from the sprite.</summary>
		public static void SetSprite(this GameObject obj, Sprite spr, float ratio = 100, bool resize = true)
		{
			if (resize)
			{
				CommonManager.SetSprite(obj, spr, ratio);
			}
			else
			{
				obj.GetComponent<Image>().sprite = spr;
			}
		}

		public static Sprite GetSprite(this GameObject obj)
		{
			return obj.GetComponent<Image>().sprite;
		}

		public static Vector3 GetPosition(this GameObject obj)
		{
			return obj.transform.position;
		}

		public static Vector3 GetLocalPosition(this GameObject obj)
		{
			return obj.transform.localPosition;
		}

		public static void SetPosition(this GameObject obj, Vector3 pos)
		{
			obj.transform.position = pos;
		}

		public static void SetPosition(this GameObject obj, GameObject other)
		{
			obj.transform.position = other.transform.position;
		}

		public static void SetPosition(this GameObject obj, float x, float y, float z)
		{
			obj.transform.position = new Vector3(x, y, z);
		}

		public static void SetScale(this GameObject obj, float s)
		{
			obj.transform.localScale = new Vector3(s, s, s);
		}

		/// <summary>The number of children.</summary>
		public static int Length(this GameObject obj)
		{
			return obj.transform.childCount;
		}

		/// <summary>Moves the object to the mouse's world point, keeping its depth.</summary>
		public static void getMousePosition(this GameObject obj)
		{
			Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			obj.transform.position = new Vector3(mouse.x, mouse.y, obj.transform.position.z);
		}

		public static float getDistance(this GameObject obj, GameObject other)
		{
			return Vector3.Distance(obj.transform.position, other.transform.position);
		}

		/// <summary>Turns dragging on or off through the object's CanvasGroup.</summary>
		public static void EnableDrag(this GameObject obj, bool enable)
		{
			CanvasGroup group = obj.GetComponent<CanvasGroup>();
			if (group == null)
			{
				group = obj.AddComponent<CanvasGroup>();
			}
			group.interactable = enable;
			group.blocksRaycasts = enable;
		}

		public static void VisibleObj(this GameObject obj, bool visible)
		{
			obj.SetActive(visible);
		}

		/// <summary>Shows the hint hand moving from one object to the other, again and again, until HideHand.</summary>
		public static void arrowhandAnim(this GameObject hand, GameObject from, GameObject to, float time)
		{
			hand.SetActive(true);
			Vector3 start = from.GetPosition();
			Vector3 end = to.GetPosition();
			hand.Tween("hand", time, t => hand.SetPosition(Vector3.Lerp(start, end, t)), () => hand.arrowhandAnim(from, to, time));
		}

		public static void HideHand(this GameObject hand)
		{
			Tween tween = hand.GetComponent<Tween>();
			if (tween != null)
			{
				tween.Stop("hand");
			}
			hand.SetActive(false);
		}

		public static float getAlpha(this GameObject obj)
		{
			return obj.GetComponent<Image>().color.a;
		}

		/// <summary>The sum of the objects' alphas.</summary>
		public static float getAlpha(this GameObject[] objs)
		{
			float sum = 0;
			for (int i = 0; i < objs.Length; i++)
			{
				sum += objs[i].getAlpha();
			}
			return sum;
		}

		public static void setAlpha(this GameObject obj, float alpha)
		{
			Image img = obj.GetComponent<Image>();
			Color c = img.color;
			c.a = alpha;
			img.color = c;
		}

		/// <summary>Where value lies between min and max, as a fraction of 1.</summary>
		public static float SetRange(this GameObject obj, float value, float min, float max)
		{
			return (value - min) / (max - min);
		}

		public static int[] GenerateRandArray(this int[] ary, int maxN)
		{
			return CommonManager.GenerateRandArray1(ary, maxN);
		}

		static void Tween(this GameObject obj, string kind, float time, Action<float> step, Action done)
		{
			Tween tween = obj.GetComponent<Tween>();
			if (tween == null)
			{
				tween = obj.AddComponent<Tween>();
			}
			tween.Run(kind, time, step, done);
		}
	}

	/// <summary>Runs the timed extensions on the object's frames, one running tween of each kind.</summary>
	public class Tween : MonoBehaviour
	{
		Dictionary<string, Coroutine> running = new Dictionary<string, Coroutine>();

		public void Run(string kind, float time, Action<float> step, Action done)
		{
			Stop(kind);
			running[kind] = StartCoroutine(Play(time, step, done));
		}

		public void Stop(string kind)
		{
			Coroutine old;
			if (running.TryGetValue(kind, out old))
			{
				StopCoroutine(old);
			}
		}

		IEnumerator Play(float time, Action<float> step, Action done)
		{
			for (float t = 0; t < time; t += Time.deltaTime)
			{
				step(t / time);
				yield return null;
			}
			step(1);
			if (done != null)
			{
				done();
			}
		}
	}
}
