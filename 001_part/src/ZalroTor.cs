/*
 * Drives the game camera and global game state. In LateUpdate it handles pause input and follows
 * player1 with clamped lerping and quarter-unit snapping. Its coroutines scale time for slow
 * motion, game over and level complete, and sweep the cutoff of the abafo low-pass filter.
 * gameTime holds the normal time scale, and each slow-motion routine eases back toward it.
 * canPause and paused gate pause input, and paused also decides whether SlowMo may write
 * timeScale.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ZalroTor : MonoBehaviour
{
	public Transform player1;
	public Mitarix_Hero player1script;
	public float cameraVelocityX;
	public float cameraVelocityY;
	public Vector3 nextPosition;
	public Vector3 lastPosition;
	public float minValue;
	private Vector3 initPosition;
	public bool stopCamFollow;
	public bool skipPixelSnap;
	public Vector3 parallaxVector;
	public int frameCounter;
	public Material camMat;
	public Vector3 cameraTarget;
	public Vector3 lockVector;
	[NonSerialized]
	public static ZalroTor instance;
	private float slowTime;
	private float howSlow;
	public float gameTime;
	public bool gameIsOver;
	public bool gameIsReallyOver;
	public bool levelIsComplete;
	public GameObject gameOver;
	public GameObject levelComplete;
	public GameObject pauseMenu;
	public bool canPause;
	public bool paused;
	public bool multiplayer;
	private Vector3 multiVector;
	public Camera cinemaCam;
	public GameObject chop;
	public Transform chopT;
	public AudioLowPassFilter abafo;
	private int initScreenH;
	public int levelLength;
	public AudioListener ears;
	public AudioSource music;
	public Rewired.Player rewiredPlayer;
	public virtual void Awake()
	{
		float num = default(float);
		if (this.initScreenH != Screen.height)
		{
			this.initScreenH = Screen.height;
			num = default(float);
			// Halving Screen.height / 2 until it is at most 240 keeps the orthographic size small.
			// For 1080 pixels: 540 → 270 → 135.
			num = (float)Screen.height * 0.5f;
			while ((double)num > 240.0)
			{
				num *= 0.5f;
			}
		}
		this.cinemaCam.orthographicSize = num;
		// gameTime copies this 1.5 below. Unpause and the slow-motion routines restore it.
		Time.timeScale = 1.5f;
		ZalroTor.instance = this;
		this.canPause = true;
		this.initPosition = this.transform.position;
		this.nextPosition = this.transform.position;
		this.lastPosition = this.transform.position;
		// The camera starts locked. LateUpdate releases it once cameraTarget differs from
		// lockVector in x or y.
		this.stopCamFollow = true;
		this.cameraTarget = this.player1.position;
		this.gameTime = Time.timeScale;
		this.levelLength = 35;
		this.camMat.SetColor("_Color", Color.white);
	}

	public virtual void Start()
	{
		this.music = Mitarix_Music.instance.myAudio;
		this.ears = (AudioListener)Mitarix_Music.instance.ears.GetComponent("AudioListener");
		AudioListener.volume = 1;
		this.rewiredPlayer = (Rewired.Player)Rewired.ReInput.players.GetPlayer(0);
	}

	/// <summary>
	/// Raises abafo's cutoff from 1500 to 22000 over about 0.93 s of scaled time. Pausing is blocked
	/// during the ramp.
	/// </summary>
	public virtual IEnumerator NoDef()
	{
		float ndef = default(float);
		ndef = 1500;
		this.canPause = false;
		while ((double)ndef < 22000.0)
		{
			ndef += Time.deltaTime * 22000;
			this.abafo.cutoffFrequency = ndef;
			yield return null;
		}
		// Music is started only if it is not already playing.
		if (!this.music.isPlaying)
		{
			this.music.Play();
		}
		this.canPause = true;
	}

	/// <summary>
	/// Lowers the cutoff from 22000 to about 1500 at 22000 per second, blocking pause meanwhile.
	/// </summary>
	public virtual IEnumerator GoDef()
	{
		float def = default(float);
		def = 22000;
		this.canPause = false;
		while ((double)def > 1500)
		{
			def -= Time.deltaTime * 22000;
			this.abafo.cutoffFrequency = def;
			yield return null;
		}
		this.canPause = true;
	}

	/// <summary>
	/// Same rise as NoDef but at 18000 per second, about 1.14 s. It leaves canPause and music
	/// untouched.
	/// </summary>
	public virtual IEnumerator NoDefHit()
	{
		float def = default(float);
		def = 1500;
		while ((double)def < 22000)
		{
			def += Time.deltaTime * 18000;
			this.abafo.cutoffFrequency = def;
			yield return null;
		}
	}

	public virtual void GlowUp()
	{
		this.canPause = false;
	}

	public virtual IEnumerator SlowMo()
	{
		this.howSlow = 0.4f;
		// While paused, timeScale is left at 0. Because Time.time then stops, the first wait
		// stalls until unpause.
		if (!this.paused)
		{
			Time.timeScale = this.howSlow;
		}
		this.slowTime = Time.time;
		while ((double)(Time.time - this.slowTime) < 0.025)
		{
			yield return null;
		}
		while ((double)this.howSlow < (double)this.gameTime - 0.05)
		{
			// Each frame closes 1% of the gap to gameTime and stops within 0.05 of it. From 0.4
			// toward 1.5 that takes about 308 frames.
			this.howSlow = Mathf.Lerp(this.howSlow, this.gameTime, 0.01f);
			if (!this.paused)
			{
				Time.timeScale = this.howSlow;
			}
			yield return null;
		}
		if (!this.paused)
		{
			Time.timeScale = this.gameTime;
		}
	}

	public virtual IEnumerator GameOver()
	{
		this.howSlow = 0.4f;
		// gameIsReallyOver is set at once. gameIsOver is set only after the overlay has shown for
		// 2 s.
		this.gameIsReallyOver = true;
		this.canPause = false;
		Time.timeScale = this.howSlow;
		this.slowTime = Time.time;
		while ((double)(Time.time - this.slowTime) < 0.125)
		{
			yield return null;
		}
		// Stops within 0.175 of gameTime, about 183 frames from 0.4 toward 1.5. Unlike SlowMo,
		// this writes timeScale even while paused.
		while ((double)this.howSlow < (double)this.gameTime - 0.175)
		{
			this.howSlow = Mathf.Lerp(this.howSlow, this.gameTime, 0.01f);
			Time.timeScale = this.howSlow;
			yield return null;
		}
		Time.timeScale = this.gameTime;
		this.gameOver.SetActive(true);
		this.slowTime = Time.time;
		while ((double)(Time.time - this.slowTime) < 2.0)
		{
			yield return null;
		}
		this.gameIsOver = true;
		// Game over clears levelIsComplete, while LevelComplete leaves it true.
		this.levelIsComplete = false;
	}

	public virtual IEnumerator LevelComplete()
	{
		this.levelIsComplete = true;
		// The next level is unlocked from the stored currentLevel before the slow-down starts.
		LevelInfoArchive.instance.unlockNextLevel(PlayerPrefs.GetInt("currentLevel"));
		this.howSlow = 0.4f;
		this.gameIsReallyOver = true;
		this.canPause = false;
		Time.timeScale = this.howSlow;
		this.slowTime = Time.time;
		while ((double)(Time.time - this.slowTime) < 0.125)
		{
			yield return null;
		}
		while ((double)this.howSlow < (double)this.gameTime - 0.175)
		{
			this.howSlow = Mathf.Lerp(this.howSlow, this.gameTime, 0.01f);
			Time.timeScale = this.howSlow;
			yield return null;
		}
		Time.timeScale = this.gameTime;
		this.levelComplete.SetActive(true);
		this.slowTime = Time.time;
		while ((double)(Time.time - this.slowTime) < 2.0)
		{
			yield return null;
		}
		this.gameIsOver = true;
	}

	public virtual void Pause()
	{
		// Pause does nothing while canPause is false, as during filter sweeps and end sequences.
		if (!this.pauseMenu.active && this.canPause)
		{
			this.pauseMenu.SetActive(true);
			this.paused = true;
			Time.timeScale = 0;
		}
	}

	public virtual void Unpause()
	{
		if (this.pauseMenu.active && this.canPause)
		{
			this.pauseMenu.SetActive(false);
			this.paused = false;
			Time.timeScale = this.gameTime;
		}
	}

	public virtual void LateUpdate()
	{
		if (this.initScreenH != Screen.height)
		{
			this.initScreenH = Screen.height;
			float num = default(float);
			num = (float)Screen.height * 0.5f;
			while ((double)num > 240.0)
			{
				num *= 0.5f;
			}
			this.cinemaCam.orthographicSize = num;
		}
		if (this.canPause)
		{
			// One press toggles pause: Escape, P, or the StartButton action of Rewired player 0.
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P) || this.rewiredPlayer.GetButtonDown("StartButton"))
			{
				if (!this.paused)
				{
					this.Pause();
				}
				else
				{
					this.Unpause();
				}
			}
		}
		this.frameCounter++;
		if (this.frameCounter == 2)
		{
			this.cameraTarget = this.player1.position;
			this.frameCounter = 0;
		}
		// The target sits 13 units above the player and 1.3 × arrowVector.x to the side.
		this.cameraTarget = this.player1.position + new Vector3(this.player1script.arrowVector.x, 10, 0) * 1.3f;
		if (this.stopCamFollow)
		{
			this.cameraVelocityX = 0;
			this.cameraVelocityY = 0;
			if (this.Subtract2d(this.lockVector, this.cameraTarget).sqrMagnitude > 0)
			{
				this.stopCamFollow = false;
			}
		}
		else if (this.Subtract2d(this.nextPosition, this.cameraTarget).sqrMagnitude > 100)
		{
			// The goal moves only while it is more than 10 units (squared 100) from the target. x
			// lerps 2% per frame, clamped to [init.x − 30, init.x + levelLength]. y lerps 3%
			// toward 20 below the target, clamped to [init.y, init.y + 50].
			this.nextPosition.x = Mathf.Min(this.initPosition.x + (float)this.levelLength, Mathf.Max(this.initPosition.x - 30, Mathf.Lerp(this.transform.position.x, this.cameraTarget.x, 0.02f)));
			this.nextPosition.y = Mathf.Min(this.initPosition.y + 50, Mathf.Max(this.initPosition.y, Mathf.Lerp(this.transform.position.y, this.cameraTarget.y - 20, 0.03f)));
		}
		// The position is recorded before this frame's move.
		this.lastPosition = this.transform.position;
		if (this.skipPixelSnap)
		{
			this.transform.position = this.nextPosition;
		}
		else
		{
			// The sign of each parallaxVector axis picks whether that axis snaps down or up.
			this.transform.position = this.PixelSnapWithTarget(this.nextPosition, this.parallaxVector);
		}
	}

	public virtual float OffsetControl(float f)
	{
		int num = default(int);
		// The cast truncates toward zero, so the fraction keeps the sign of f: −2.75 gives −0.75.
		num = (int)f;
		f -= (float)num;
		return f;
	}

	public virtual Vector3 Subtract2d(Vector3 v, Vector3 v2)
	{
		// Drops z so distance checks compare only x and y.
		return new Vector3(v.x - v2.x, v.y - v2.y, 0);
	}

	public virtual Vector3 PixelSnapWithTarget(Vector3 v, Vector3 dir)
	{
		return new Vector3(this.PixelSnapWithTarget(v.x, dir.x), this.PixelSnapWithTarget(v.y, dir.y), v.z);
	}

	public virtual Vector3 PixelSnap(Vector3 v)
	{
		return new Vector3(this.PixelSnap(v.x), this.PixelSnap(v.y), v.z);
	}

	public virtual float PixelSnapWithTarget(float f, float e)
	{
		int num = default(int);
		float num2 = default(float);
		// minValue is reset to 0.25 on every call, so any other value in the field has no effect
		// here.
		this.minValue = 0.25f;
		num = (int)f;
		f -= (float)num;
		// Walks quarter steps until the fraction fits. Non-negative e takes the lower step and
		// negative e the upper. For f = 3.6, the fraction 0.6 fits below 0.75: e = 1 gives 3.5 and
		// e = −1 gives 3.75.
		for (num2 = 0; (double)num2 < 1.0; num2 += this.minValue)
		{
			if (!((double)Mathf.Abs(f) > (double)num2 + (double)this.minValue))
			{
				if (!((double)e < 0.0))
				{
					f = num2;
					num2 = 1;
				}
				else
				{
					f = num2 + this.minValue;
					num2 = 1;
				}
			}
			if (num < 0)
			{
				f *= -1;
			}
		}
		return (float)num + f;
	}

	public virtual float PixelSnap(float f)
	{
		int num = default(int);
		float num2 = default(float);
		this.minValue = 0.25f;
		num = (int)f;
		f -= (float)num;
		for (num2 = 0; (double)num2 < 1.0; num2 += this.minValue)
		{
			if (!((double)Mathf.Abs(f) > (double)num2 + (double)this.minValue))
			{
				// Picks the nearer of the two quarter steps, with ties going to the lower one, and
				// keeps the fraction's sign. 2.3 is 0.05 from 0.25 and 0.2 from 0.5, giving 2.25;
				// −2.4 gives −2.5.
				if (!((double)Mathf.Abs(f) - (double)num2 > (double)num2 + (double)this.minValue - (double)Mathf.Abs(f)))
				{
					f = Mathf.Sign(f) * num2;
					num2 = 1;
				}
				else
				{
					f = Mathf.Sign(f) * (num2 + this.minValue);
					num2 = 1;
				}
			}
		}
		return (float)num + f;
	}

	public virtual void Main()
	{
	}
}
