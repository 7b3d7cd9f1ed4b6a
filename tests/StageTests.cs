/*
 * Checks the parts that run inside a stage: cockpit gauges fed by the drive action (gear, rpm,
 * speed), brake lights, the crew's flags and names, the hand-held camera, and the cubemap, shadow,
 * checkpoint and front lights. Most checks use level 1. Level 7 shows the crew, and level 5 loaded
 * at graphics 2 shows the lights and shadow that setting brings.
 */
using UnityEngine;
using Xunit;
using static Game;

public class StageTests
{
	[Fact]
	public void TheCockpitShowsGearSpeedRpmAndShiftLights()
	{
		Start(1);
		// Gear 0 shows R and gear 1 shows N.
		Play("drive 0 0 0");
		Assert.Equal("R", Text("marcia"));
		Play("drive 1 0 0");
		Assert.Equal("N", Text("marcia"));
		// Gear 3 shows 2. Speed 25.2 × 3.6 = 90.72 shows as 90. 6000 rpm scales the bar to 6000 /
		// 8000 = 0.75 and lights leds 0 and 1, while 8001 also lights 2 to 4.
		Play("drive 3 6000 25.2");
		Assert.Equal("2", Text("marcia"));
		Assert.Equal("90", Text("velocità"));
		Assert.Equal(0.75f, Get<Transform>("RpmSi").localScale.x);
		Assert.True(Open("leds0") && Open("leds1"));
		Assert.False(Open("leds2") || Open("leds3") || Open("leds4"));
		Play("drive 6 8001 0");
		Assert.True(Open("leds2") && Open("leds3") && Open("leds4"));
	}

	[Fact]
	public void BrakeLightsShineWhileTheBrakeIsHeld()
	{
		Start(1);
		// Holding the brake swaps the material to stopOn and the glow brightness to 1. Releasing
		// it restores stopOff and 0.2.
		Play("press Brake");
		Assert.Equal("stopOn", Get<MeshRenderer>("BrakeLights").material.name);
		Assert.Equal(1, Get<LensFlare>("glows1").brightness);
		Play("release Brake");
		Assert.Equal("stopOff", Get<MeshRenderer>("BrakeLights").material.name);
		Assert.Equal(0.2f, Get<LensFlare>("glows0").brightness);
	}

	[Fact]
	public void TheCarWearsTheSavedFlagsAndCrewNames()
	{
		New();
		// The saved flag numbers become the flag texture names, and the saved names show on the
		// car.
		PlayerPrefs.SetInt("DriverFlag", 1);
		PlayerPrefs.SetInt("CoDriverFlag", 80);
		PlayerPrefs.SetString("nome", "ROSSI");
		PlayerPrefs.SetString("nomeCo", "BIANCHI");
		Load(7);
		Assert.Equal("1", Get<Renderer>("DriverFlag").material.mainTexture.name);
		Assert.Equal("80", Get<Renderer>("CoDriverFlag").material.mainTexture.name);
		Assert.Equal("ROSSI", Text("DriverName"));
		Assert.Equal("BIANCHI", Text("CoDriverName"));
	}

	[Fact]
	public void TheHandHeldCameraShakesAroundItsStartUntilChangePOVHandsOver()
	{
		Start(1);
		// After 100 seconds the camera on layer 12 has shaken within 0.08 of the origin. ChangePOV
		// leaves it at that point, hands over to CamSmoothFollow and shows GameRoot.
		Play("wait 100");
		Vector3 shaken = Get<Transform>("Camera").position;
		Assert.NotEqual(new Vector3(), shaken);
		Assert.InRange(shaken.magnitude, 0, 0.08f);
		Assert.Equal(12, Example.Find("Camera").layer);
		Play("click Camera ChangePOV", "wait 1");
		Assert.Equal(shaken, Get<Transform>("Camera").position);
		Assert.True(Get<CamSmoothFollow>("Camera").enabled);
		Assert.False(Get<HandCamEffect>("Camera").enabled);
		Assert.False(Open("preRootClassific"));
		Assert.True(Open("GameRoot"));
	}

	[Fact]
	public void LightShadowCheckpointFrontLightsAndReflectionsDoTheirPart()
	{
		Start(1);
		// Loading renders the cubemap from the origin and removes its camera. FrontLights is
		// removed on a new install, and the checkpoint's renderer starts off.
		Assert.Contains("Cubemap cubemap rendered from (0, 0, 0)", Log.ToString());
		Assert.Null(GameObject.Find("CubemapCamera"));
		Assert.Null(GameObject.Find("FrontLights"));
		Assert.False(Get<MeshRenderer>("Checkpoint").enabled);
		// Hitting the checkpoint hides it. The headlight sits at the car plus (0, 1, 2), and the
		// shadow follows the car at scale 1; at graphics 2 it is 4.
		Play("drive 2 3000 64", "wait 1", "hit Checkpoint");
		Assert.False(Open("Checkpoint"));
		Vector3 car = Get<Transform>("Car").position;
		Assert.Equal(car + new Vector3(0, 1, 2), Get<Transform>("Headlight").localPosition);
		Assert.Equal(car, Get<Transform>("Shadow").position);
		Assert.Equal(1, Get<Transform>("Shadow").localScale.x);
		PlayerPrefs.SetInt("graphics", 2);
		Load(5);
		Assert.Equal("Italy 5", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("FrontLights"));
		Assert.Equal(4, Get<Transform>("Shadow").localScale.x);
	}
}
