/*
 * Drives UVAnimation, UVAnimationCurve, the two timer components and UpdateEvent through
 * Engine.RunFrame, and checks what each leaves after a known number of frames.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace CustomUnits.Tests
{
	/// <summary>
	/// The components run as the engine runs them, through its frame loop.
	/// </summary>
	public class ComponentTests : Session
	{
		[Fact]
		public void UVAnimation_MovesTheOffsetByOffsetPerFrameTimesDeltaTime_AsTheCurveSetsX()
		{
			GameObject textured = new GameObject("Textured");
			Renderer renderer = textured.AddComponent<Renderer>();
			UVAnimation animation = textured.AddComponent<UVAnimation>();
			animation.offsetPerFrame = new Vector2(1f, 0.5f);
			// Added after UVAnimation, and RunFrame calls Update in creation order, so each frame
			// adds the offset before the curve resets offsetPerFrame.x; at time 1 that gives the
			// expected x of 2.
			UVAnimationCurve curve = textured.AddComponent<UVAnimationCurve>();
			curve.X = true;
			curve.speed = 0.5f;
			curve.amount = 4f;
			curve.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
			Engine.RunFrame(0.5f);
			Engine.RunFrame(0.5f);
			// Frame one adds (0.5, 0.25), then the curve sets x to 4 * 0.25; frame two adds (0.5, 0.25).
			Assert.Equal(new Vector2(1f, 0.5f), renderer.material.GetTextureOffset("_MainTex"));
			Assert.Equal(new Vector2(2f, 0.5f), animation.offsetPerFrame);
		}

		[Fact]
		public void DontFallAndDontTakeDamage_SetTheTimersOnTheDataHandlerUnderTheRoot()
		{
			GameObject root = new GameObject("Unit"), body = new GameObject("Body"), effects = new GameObject("Effects");
			body.transform.parent = root.transform;
			effects.transform.parent = root.transform;
			DataHandler data = body.AddComponent<DataHandler>();
			UnitDontFallForSeconds dontFall = effects.AddComponent<UnitDontFallForSeconds>();
			dontFall.seconds = 3f;
			UnitDontTakeDamageForSeconds dontTakeDamage = effects.AddComponent<UnitDontTakeDamageForSeconds>();
			// Lets Start run before Go is called; the DataHandler sits on a sibling object, under
			// the same root.
			Engine.RunFrame(0.1f);
			dontFall.Go();
			dontTakeDamage.Go();
			Assert.Equal(3f, data.cantFallForSeconds);
			Assert.Equal(2f, data.immunityForSeconds);
		}

		[Fact]
		public void UpdateEvent_InvokesItsEventOncePerFrame()
		{
			int calls = 0;
			UpdateEvent component = new GameObject("Ticker").AddComponent<UpdateEvent>();
			component.updateEvent = new UnityEvent();
			component.updateEvent.AddListener(() => calls++);
			// Three frames should give exactly three calls, one per Update.
			Engine.RunFrame(0.1f);
			Engine.RunFrame(0.1f);
			Engine.RunFrame(0.1f);
			Assert.Equal(3, calls);
		}
	}
}
