/*
 * Hosts the scripts that need no scenes on bare game objects and steps the engine clock to check
 * their per-frame work. Each test sets fields directly, steps with Host.Step or Host.Run and reads
 * back text, active flags, transforms or the static FPS value.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scripts that need none of the game's scenes, hosted as the engine hosts them.</summary>
public class ScriptTests : EngineTest
{
	[Fact]
	public void CameraSwitchShowsOnlyTheNextObjectAndWraps ()
	{
		var objects = new[] { new GameObject ("Front"), new GameObject ("Side"), new GameObject ("Top") };
		var cameraSwitch = Make<CameraSwitch> ("Switch");
		cameraSwitch.objects = objects;
		cameraSwitch.text = Make<Text> ("Label");
		Host.Step (0.02f);
		Assert.Equal ("Front", cameraSwitch.text.text);
		// Two steps from Front reach Top, and a third wraps back to Front.
		cameraSwitch.NextCamera ();
		cameraSwitch.NextCamera ();
		Assert.Equal ("Top", cameraSwitch.text.text);
		Assert.Equal (new[] { false, false, true }, objects.Select (o => o.activeSelf));
		cameraSwitch.NextCamera ();
		Assert.Equal (new[] { true, false, false }, objects.Select (o => o.activeSelf));
		cameraSwitch.NextCamera ();
		// Turning the script off and on rewrites the label from the current object, Side after a
		// fourth step.
		cameraSwitch.enabled = false;
		cameraSwitch.text.text = "";
		cameraSwitch.enabled = true;
		Assert.Equal ("Side", cameraSwitch.text.text);
	}

	[Fact]
	public void FpsMeterAveragesOverItsInterval ()
	{
		Make<FPSmeter> ("Meter");
		// fps is static and is reset so that a value left by another test cannot pass the first
		// check.
		FPSmeter.fps = 0;
		// 15 frames of 1/60 s are 0.25 s, not yet a full interval; 31 frames, about 0.52 s, are.
		for (int frame = 0; frame < 15; frame++)
			Host.Step (1 / 60f);
		Assert.Equal (0, FPSmeter.fps);
		for (int frame = 0; frame < 16; frame++)
			Host.Step (1 / 60f);
		Assert.Equal (60, FPSmeter.fps, 1);
	}

	[Fact]
	public void AntiBumpHoldsLocalXAndZAfterItsWait ()
	{
		var body = Make<AntiBump> ("Mower").transform;
		// Half a second is not yet past the wait, so the body still moves freely.
		Host.Run (0.5f);
		body.localPosition = new Vector3 (1, 2, 3);
		Host.Step (1 / 60f);
		Near (new Vector3 (1, 2, 3), body.localPosition);
		Host.Run (0.6f);
		// After the wait x and z stay at 1 and 3 while y follows the new 8.
		body.localPosition = new Vector3 (7, 8, 9);
		Host.Step (1 / 60f);
		Near (new Vector3 (1, 8, 3), body.localPosition);
	}

	[Fact]
	public void BladesAndPropellersTurnAboutLocalUp ()
	{
		var blades = Make<BladeRotator> ("Blades");
		blades.speed = 90;
		var propeller = Make<PropellerMotor> ("Propeller");
		propeller.speed = 180;
		Host.Run (1);
		// 90 degrees per second for 1 second turns the forward axis to +x; 180 turns it to -z.
		Near (new Vector3 (1, 0, 0), blades.transform.localRotation * new Vector3 (0, 0, 1));
		Near (new Vector3 (0, 0, -1), propeller.transform.localRotation * new Vector3 (0, 0, 1));
	}

	[Fact]
	public void WheelsTurnOnlyWhileTheMowerMovesFasterThanATenth ()
	{
		var mower = Make<wheelRotation> ("Mower");
		mower.wheels = Enumerable.Range (0, 4).Select (i => new GameObject ("Wheel" + i).transform).ToArray ();
		for (int frame = 0; frame < 10; frame++) {
			// 0.001 per 1/60 s frame is 0.06 per second, under a tenth, so the wheels keep no
			// rotation.
			mower.transform.position = mower.transform.position + new Vector3 (0.001f, 0, 0);
			Host.Step (1 / 60f);
		}
		Assert.All (mower.wheels, w => Assert.Equal (1, w.localRotation.w));
		// 0.5 in one frame is 30 per second, so every wheel turns.
		mower.transform.position = mower.transform.position + new Vector3 (0.5f, 0, 0);
		Host.Step (1 / 60f);
		Assert.All (mower.wheels, w => Assert.NotEqual (1, w.localRotation.w));
	}

	[Fact]
	public void CarFollowerTakesTheTargetsPose ()
	{
		var follower = Make<carFollower> ("Camera");
		follower.target = new GameObject ("Car").transform;
		follower.target.position = new Vector3 (3, 1, -2);
		follower.target.rotation = Quaternion.Euler (0, 90, 0);
		Host.Step (0.02f);
		Near (new Vector3 (3, 1, -2), follower.transform.position);
		// A 90 degree yaw points forward along +x, which the follower copies along with the
		// position.
		Near (new Vector3 (1, 0, 0), follower.transform.rotation * new Vector3 (0, 0, 1));
	}
}
