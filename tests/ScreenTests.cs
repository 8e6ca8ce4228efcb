/*
 * Checks the menu, advertising, HUD and camera scripts by running frames and reading what they
 * leave in the engine's logs. These are the GUI draw list, the advertising call log, the loaded
 * level and the positions and rotations of transforms. Inputs are set ahead of a run by writing
 * the engine's static input state: axes, touches, held buttons, released keys and the GUI click
 * position. Each test builds its own objects on the engine that SceneTest resets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	[Theory]
	[InlineData(typeof(Splash), 2f)]
	[InlineData(typeof(SplashScreen), 5f)]
	public void SplashDrawsFullScreenThenLoadsLevelOne(System.Type splashType, float delay)
	{
		var texture = new Texture();
		Component splash = Make("Splash").AddComponent(splashType);
		splashType.GetField("splashTexture").SetValue(splash, texture);
		Seconds(delay - 0.1f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal((new Rect(0, 0, 800, 480), texture), GUI.drawn.Single());
		Seconds(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// The comparison is case-sensitive. Only the exact value "True" hides the music-off object,
	/// while "true" leaves it shown.
	/// </summary>
	[Theory]
	[InlineData("True", false)]
	[InlineData("true", true)]
	public void MusicOffShowsUnlessMusicOnIsTrue(string musicOn, bool shown)
	{
		GameObject musicOff = Make("Music Off");
		// The object starts in the opposite state from the expected one, so the assertion proves
		// the script changed it.
		musicOff.SetActive(!shown);
		PlayerPrefs.SetString("Music On", musicOn);
		Add<BackgroundSound>(Make("Sound")).musicOff = musicOff;
		Engine.Run(1);
		Assert.Equal(shown, musicOff.activeInHierarchy);
	}

	[Fact]
	public void AdmobShowsOneInterstitialOnceLoaded()
	{
		Add<AdmobInterstitial>(Make("Ads"));
		// Three frames are enough to see the interstitial loaded and then displayed, once each and
		// in that order.
		Engine.Run(3);
		Assert.Equal(new[] { "AdMob load interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID", "AdMob display interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID" }, AdCalls.log);
	}

	[Fact]
	public void ChartboostShowsAtStartAndOnEachEscapeRelease()
	{
		Add<ChartBoost>(Make("Ads"));
		Engine.Run(2);
		Assert.Equal(new[] { "Chartboost init YOUR_CHARTBOOST_APP_ID", "Chartboost interstitial Default" }, AdCalls.log);
		// Releasing Escape once after startup adds exactly one more interstitial call.
		Input.keysUp.Add(KeyCode.Escape);
		Engine.Run(2);
		Assert.Equal(3, AdCalls.log.Count);
		Assert.Equal("Chartboost interstitial Default", AdCalls.log[2]);
	}

	[Fact]
	public void HeyzapStartsThenShowsAnInterstitial()
	{
		Add<HeyZap>(Make("Ads"));
		Engine.Run(1);
		Assert.Equal(new[] { "Heyzap start YOUR_HEYZAP_PUBLISHER_ID", "Heyzap interstitial " }, AdCalls.log);
	}

	[Fact]
	public void LeadboltSetsUpCachesAndShowsADisplayAd()
	{
		// Calling the failure callback directly runs the whole sequence synchronously: section
		// set-up, then cache, then show.
		Add<LeadboltAd>(Make("Ads")).onModuleFailedEvent();
		Assert.Equal(new[] { "Leadbolt section YOUR_SECTION_ID", "Leadbolt cache YOUR_SECTION_ID", "Leadbolt show YOUR_SECTION_ID" }, AdCalls.log);
	}

	[Fact]
	public void DamageOverlayDrawsWhileFlagged()
	{
		var texture = new Texture();
		Add<playerDamagTexture>(Make("HUD")).damageTexture = texture;
		Engine.Run(1);
		Assert.Empty(GUI.drawn);
		// Nothing is drawn until the static blood flag is raised. After that, the texture covers
		// the screen with a colour alpha above zero.
		MIniTanksBulletCollision.isDrawBloodTexture = true;
		Engine.Run(1);
		Assert.Equal((new Rect(0, 0, 800, 480), texture), GUI.drawn.Single());
		Assert.True(GUI.color.a > 0);
	}

	[Fact]
	public void MoveCameraButtonTakesTheCameraToTheSecondWaypoint()
	{
		Make("CameraWaypoint1", 0, 5, 0);
		Make("CameraWaypoint2", 10, 5, 0);
		GameObject camera = Make("Camera");
		Add<CameraMove>(camera).speed = 5;
		// Without a click the camera stays at the origin. The click sends it toward
		// CameraWaypoint2 at speed 5, reaching about x = 5 after 1 s and the waypoint itself by 3
		// s.
		Engine.Run(5);
		Assert.Equal(Vector3.zero, camera.transform.position);
		GUI.click = new Vector2(81, 49);
		Seconds(1);
		Assert.Equal(5, camera.transform.position.x, 0.2);
		Seconds(2);
		Assert.Equal(new Vector3(10, 5, 0), camera.transform.position);
	}

	[Fact]
	public void MouseDragTurnsTheViewInTheEditorClampedVertically()
	{
		GameObject view = Make("View");
		MouseLock look = Add<MouseLock>(view);
		Input.mousePosition = new Vector3(400, 200, 0);
		Input.buttonsHeld.Add(0);
		Input.axes["Mouse X"] = 10;
		Input.axes["Mouse Y"] = 10;
		// Ten frames with axis values of 10 give 50° of yaw, 5° per frame. The vertical rotation
		// would also grow but is clamped at 20, which shows as 340 on the x angle.
		Engine.Run(10);
		Assert.Equal(20, look.rotationY);
		Assert.Equal(50, view.transform.eulerAngles.y, 1);
		Assert.Equal(340, view.transform.eulerAngles.x, 1);
	}

	[Fact]
	public void TouchDragTurnsTheViewOnTheDeviceOnlyInsideItsArea()
	{
		// On Android, a touch at x = 100 lies outside the drag area and turns nothing. The same
		// drag at x = 400 turns the view 25° over five frames.
		Application.platform = RuntimePlatform.Android;
		GameObject view = Make("View");
		Add<MouseLock>(view);
		Input.touches.Add(new Touch { position = new Vector2(100, 200), deltaPosition = new Vector2(10, 0) });
		Engine.Run(5);
		Assert.Equal(0, view.transform.eulerAngles.y, 1);
		Input.touches[0] = new Touch { position = new Vector2(400, 200), deltaPosition = new Vector2(10, 0) };
		Engine.Run(5);
		Assert.Equal(25, view.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void OrbitCameraSweepsAroundItsTargetAndScrollZoomsOutToTheMaximum()
	{
		GameObject target = Make("Target", 3, 0, 0);
		GameObject camera = Make("Camera");
		camera.transform.rotation = Quaternion.Euler(-10, 0, 0);
		Add<SmoothLookAt>(camera).target = target.transform;
		// Starting at the origin with a 10° downward tilt, after 40 frames the camera is 12.5
		// units from the target, with a yaw of 10 and a pitch of 350. Scrolling out then stops at
		// the 15-unit maximum.
		Engine.Run(40);
		Assert.Equal(12.5, Vector3.Distance(camera.transform.position, target.transform.position), 3);
		Assert.Equal(10, camera.transform.eulerAngles.y, 1);
		Assert.Equal(350, camera.transform.eulerAngles.x, 1);
		Input.axes["Mouse ScrollWheel"] = -1;
		Engine.Run(10);
		Assert.Equal(15, Vector3.Distance(camera.transform.position, target.transform.position), 3);
	}

	[Fact]
	public void OrbitPinchZoomsInToTheMinimumAndStopsOnceTheGameQuits()
	{
		GameObject target = Make("Target");
		GameObject camera = Make("Camera");
		Add<SmoothLookAt>(camera).target = target.transform;
		// The two touches move apart along x, a pinch that within two frames brings the camera to
		// the 10-unit minimum distance.
		Input.touches.Add(new Touch { position = new Vector2(100, 100), deltaPosition = new Vector2(-10, 0) });
		Input.touches.Add(new Touch { position = new Vector2(300, 100), deltaPosition = new Vector2(10, 0) });
		Engine.Run(2);
		Assert.Equal(10, Vector3.Distance(camera.transform.position, target.transform.position), 3);
		// Once the game quits, the camera stays where it was, even though the pinch input
		// continues.
		Menu.isQuit = true;
		Vector3 stopped = camera.transform.position;
		Engine.Run(5);
		Assert.Equal(stopped, camera.transform.position);
	}

	static Radar MakeRadar(Texture background, Texture blip)
	{
		Radar radar = Add<Radar>(Make("Radar"));
		radar.centerObject = Make("Player", tag: "Player").transform;
		radar.radarBG = background;
		radar.blip = radar.blipChasing = radar.blipSniper = blip;
		return radar;
	}

	[Fact]
	public void RadarDrawsABlipForThePlayerAndEachEnemyInRange()
	{
		Texture background = new Texture(), blip = new Texture(), chasing = new Texture(), sniper = new Texture();
		Make("Main Camera", tag: "MainCamera");
		// The sniper 50 units away is in radar range, and the one at 250 is not. The tank 30 units
		// east also appears. The draw order is background, chasing blip, sniper blip and finally
		// the player's own blip at the centre.
		Make("Sniper", 0, 0, 50, "SniperEnemy");
		Make("Far Sniper", 0, 0, 250, "SniperEnemy");
		Make("Tank", 30, 0, 0, "TankBody");
		Radar radar = MakeRadar(background, blip);
		radar.blipChasing = chasing;
		radar.blipSniper = sniper;
		Engine.Run(1);
		Assert.Equal(new[] { background, chasing, sniper, blip }, GUI.drawn.Select(d => d.image));
		Rect north = GUI.drawn[2].position;
		Assert.Equal(48, north.x, 1);
		Assert.Equal(417, north.y, 1);
	}

	[Fact]
	public void RadarSitsAtTheChosenCorner()
	{
		MakeRadar(new Texture(), new Texture()).radarLocation = radarLocationValues.topRight;
		Engine.Run(1);
		Assert.Equal(new Rect(692, 20, 120, 120), GUI.drawn.Single().position);
	}

	[Fact]
	public void CubesHideAtStartAndHideTheHeliOnceShown()
	{
		GameObject cubes = Make("Cubes"), heli = Make("Heli");
		activatecude level = Add<activatecude>(Make("Level"));
		level.cubes = cubes;
		level.heli = heli;
		// The cubes are hidden after the first frames while the heli stays shown. Showing the
		// cubes again hides the heli on the next frame.
		Engine.Run(2);
		Assert.False(cubes.activeInHierarchy);
		Assert.True(heli.activeInHierarchy);
		cubes.SetActive(true);
		Engine.Run(1);
		Assert.False(heli.activeInHierarchy);
	}
}
