/*
 * Runs one round of pushing the ragdoll and scoring its impacts. Update waits for a tap or middle
 * click on the character, then releases the limbs to physics and pushes it. After the push it
 * counts down to game over once the hips stop moving, trickles pending points into the total, and
 * eases time back after slow motion. Collision reporters call wasHit, which plays sounds, spawns
 * blood and floating words, starts slow motion on the first fatal hit, and queues points. The
 * score state lives in the text of three labels, parsed and rewritten each time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class playerController : MonoBehaviour {
	public GameObject[] skins;
	public Camera myCam;
	public Transform myCamTarget;
	bool hasBeenPushed;
	bool isPushMode = true;
	public Animator dummyAnim;
	public Animator realAnim;
	public float force = 1;
	public List<Vector3> points = new List<Vector3> ();
	public List<Quaternion> rotations = new List<Quaternion> ();
	public ragdollOptions limbs;
	public bool isDead;
	public Transform[] blood;
	int lastBlood = -1;
	int currentHits;
	int maxHits = 3;
	/// <summary>
	/// Settings read from PlayerPrefs, where 1 means on.
	/// </summary>
	int useBlood = 0;
	int useSlowmo = 1;
	int useWords = 1;
	int skin;
	public bool isSlowMo;
	public AudioSource audioSource;
	public AudioClip enterSlowmo;
	public AudioClip leaveSlowmo;
	public AudioClip[] boneBreaks;
	public AudioClip[] collisions;
	public AudioClip[] genericCollision;

	public Transform floatText;
	public Transform canvas;
	public Text totalScoreDisplay, cumulitiveScore, lastScore;
	public AudioClip coin;
	bool isAndroid;

	bool isTrickling;
	/// <summary>
	/// A very large value keeps the trickle idle until a scoring hit sets it to 1.2 seconds.
	/// </summary>
	public float scoreWaitTime = 10000000000;
	float secondaryWaitTimer = 1.0f;
	bool isMultiplied;
	/// <summary>
	/// Multiplier from the fatal hit, shown as an "Nx " prefix on the pending score; -1 until then.
	/// </summary>
	int myMp = -1;

	Color cw = Color.white;
	Color cy = Color.yellow;
	Color cr = Color.red;
	void Start () {
		isAndroid = Application.platform == RuntimePlatform.Android;
		skin = PlayerPrefs.GetInt ("char");
		useBlood = PlayerPrefs.GetInt ("blood");
		useSlowmo = PlayerPrefs.GetInt ("slow", 1);
		useWords = PlayerPrefs.GetInt ("words", 1);
		skins [skin].SetActive (true);
	}
	/// <summary>
	/// Re-reads a saved setting after it has been changed elsewhere.
	/// </summary>
	public void toggleBlood () {
		useBlood = PlayerPrefs.GetInt ("blood");
	}
	public void toggleSlow () {
		useSlowmo = PlayerPrefs.GetInt ("slow", 1);
	}
	public void toggleWords () {
		useWords = PlayerPrefs.GetInt ("words", 1);
	}

	RaycastHit hit;
	Ray ray;

	bool waitForGameOver;
	public Transform myHips;
	Vector3 lastPos;
	/// <summary>
	/// Hips travelling less than this since lastPos count as still.
	/// </summary>
	public float hipsMinDif = 0.15f;
	float safeTime = 0.2f;
	int occurences;
	bool startCountdown;
	public GameObject [] cdTimes;
	public GameObject slider, viewThing, endLevelUI;
	public showCompleteMenu scm;
	void Update () {
		// Every 0.3 s it measures hip travel since lastPos, which only updates on movement, so
		// slow creep adds up. Five or more still checks start the countdown, but only when no
		// pending score is shown; any movement resets the counter, countdown and markers.
		if (waitForGameOver && !isGG) {
			if (safeTime > 0) {
				safeTime -= Time.deltaTime;
			} else {
				float f = Vector3.Distance (lastPos, myHips.position);
				if (f < hipsMinDif) {
					safeTime = 0.3f;
					occurences++;
					if (occurences >= 5) {
						if (cumulitiveScore.text == string.Empty) {
							startCountdown = true;
						}
					}
				} else {
					cdTimes [0].SetActive (false);
					cdTimes [1].SetActive (false);
					cdTimes [2].SetActive (false);
					startCountdown = false;
					endTime = 3;
					safeTime = 0.3f;
					occurences = 0;
					lastPos = myHips.position;
				}
			}
		}
		// Shows markers 0, 1, 2 as endTime drops past 2 and 1; at zero it ends the round and
		// passes the total, parsed from its label, to the complete menu.
		if (startCountdown && !isGG) {
			if (endTime > 2) {
				cdTimes [0].SetActive (true);
			} else if (endTime > 1) {
				cdTimes [0].SetActive (false);
				cdTimes [1].SetActive (true);
			} else if (endTime > 0) {
				cdTimes [1].SetActive (false);
				cdTimes [2].SetActive (true);
			} else {
				isGG = true;
				startCountdown = false;
				endLevelUI.SetActive (true);
				scm.setScore (long.Parse (totalScoreDisplay.text));
				cdTimes [2].SetActive (false);
			}
			endTime -= Time.deltaTime;
		}

		if (!hasBeenPushed && isPushMode) {
			// A single touch not over UI, or a middle mouse click, starts the push.
			if ((Input.GetMouseButtonDown (0) && Input.touchCount == 1 && !EventSystem.current.IsPointerOverGameObject (Input.GetTouch (0).fingerId)) || Input.GetMouseButtonDown (2)) {
				ray = myCam.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					// Only hits on this character's own hierarchy count.
					if (hit.transform.root == this.transform) {
						realAnim.enabled = false;
						// Every limb body becomes dynamic, but only followers from index 2 on are
						// enabled here.
						for (int i = 0; i < limbs.limbFollowList.Count; i++) {
							limbs.limbFollowList [i].rb.isKinematic = false;
							if (i >= 2) {
								limbs.limbFollowList [i].enabled = true;
							}
						}
						waitForGameOver = true;
						hasBeenPushed = true;
						lastPos = myHips.position;
						viewThing.SetActive (true);
						viewThing.SendMessage ("setViewSpecial");
						slider.SetActive (false);
						skippedAdOBJ.SetActive (false);
						powerLimitPrompt.SetActive (false);
						audioSource.PlayOneShot (genericCollision [Random.Range (0, genericCollision.Length)], 0.85f);
						// A collider without its own rigidbody pushes its parent's body instead.
						if (hit.transform.GetComponent<Rigidbody> ()) {
							hit.transform.GetComponent<Rigidbody> ().AddForceAtPosition (ray.direction * force, hit.point);
							dummyAnim.CrossFade ("Pain", 0.1f);
						} else {
							hit.transform.parent.GetComponent<Rigidbody> ().AddForceAtPosition (ray.direction * force, hit.point);
							dummyAnim.CrossFade ("Pain", 0.1f);
						}
					}
				}
			}
		} else {
			// Trickle stage one folds lastScore into the pending sum and applies the fatal
			// multiplier once: "2x +1000" with "+500" becomes "+1500", then "+3000".
			if (scoreWaitTime <= 0) {
				isTrickling = true;
				if (lastScore.text != string.Empty) {
					int i = int.Parse (lastScore.text.Substring (1));
					lastScore.text = string.Empty;
					if (cumulitiveScore.text.StartsWith (myMp + "x ")) {
						cumulitiveScore.text = cumulitiveScore.text.Substring (3);
					}
					if (cumulitiveScore.text != string.Empty) {
						cumulitiveScore.text = "+" + (int.Parse (cumulitiveScore.text.Substring (1)) + i);
					} else {
						cumulitiveScore.text = "+" + i;
					}
					if (isMultiplied) {
						cumulitiveScore.text = "+" + int.Parse (cumulitiveScore.text.Substring (1)) * myMp;
					}
					int x = int.Parse (cumulitiveScore.text.Substring (1));
					cumulitiveScore.color = getColor (x / 150000f);
					isMultiplied = false;
				} else if (secondaryWaitTimer > 0) {
					timer.gameObject.SetActive (false);
					secondaryWaitTimer -= Time.deltaTime;
				} else {
					// Stage three moves a chunk per frame from pending to total, sized by digit
					// count: "+4500" has 5 characters, so 10^3/3 = 333; a single digit gives 0,
					// raised to 1. The chunk never exceeds the remainder, so it lands exactly on
					// +0.
					if (cumulitiveScore.text != "+0") {
						timer.gameObject.SetActive (false);
						if (Random.Range (0f, 3f) <= 1.5f) {
							audioSource.PlayOneShot (coin, 0.4f);
						}
						int i = (int)Mathf.Pow (10f, cumulitiveScore.text.Length - 2) / 3;
						i = i == 0 ? 1 : i;
						totalScoreDisplay.text = string.Empty + (int.Parse (totalScoreDisplay.text) + i);
						cumulitiveScore.text = "+" + (int.Parse (cumulitiveScore.text.Substring (1)) - i);
						int x = int.Parse (cumulitiveScore.text.Substring (1));
						cumulitiveScore.color = getColor (x / 150000f);
						float f = x / 150000f;
						f = f > 1.3f ? 1.3f : f;

						// Label scale runs from 0.13 at zero to 0.221 at 195000 points or more.
						cumulitiveScore.transform.localScale = Vector3.one * (0.13f + 0.07f * f);
						// Reaching +0 clears the label and returns to the idle state.
						if (cumulitiveScore.text == "+0") {
							cumulitiveScore.text = string.Empty;
							isTrickling = false;
							secondaryWaitTimer = 1.0f;
							scoreWaitTime = 10000000000;
						}
					} 
				}
			} else {
				// Counts down the 1.2 s window after the last scoring hit, and the fill bar shows
				// what remains.
				scoreWaitTime -= Time.deltaTime;
				if (scoreWaitTime < 0) {
					scoreWaitTime = 0;
				}
				timerFill.fillAmount = scoreWaitTime / 1.2f;
			}

			// For 0.3 s of scaled time the scale falls by three times the frame time, then holds
			// for waitTime, then climbs at twice the frame time and stops at 1; with slow motion
			// off it snaps back to 1.
			if (isSlowMo) {
				if (timeBeforeFullSlowMo > 0) {
					timeBeforeFullSlowMo -= Time.deltaTime;
					if (useSlowmo == 1) {
						Time.timeScale -= Time.deltaTime * 3;
						// Scaling the fixed step with time scale keeps the number of physics steps
						// per real second constant.
						Time.fixedDeltaTime = 0.02f * Time.timeScale;
					}
					return;
				}
				if (waitTime > 0) {
					waitTime -= Time.deltaTime;
					return;
				} else {
					if (!leave) {
						leave = true;
						if (useSlowmo == 1) {
							audioSource.PlayOneShot (leaveSlowmo, 0.4f);
						}
					}
					if (Time.timeScale < 1) {
						if (useSlowmo == 0) {
							Time.timeScale = 1.0f;
							Time.fixedDeltaTime = 0.02f;
							isSlowMo = false;
						} else {
							Time.timeScale += Time.deltaTime * 2;
							if (Time.timeScale > 1) {
								Time.timeScale = 1;
							}
							if (Time.timeScale == 1) {
								isSlowMo = false;
							}
							Time.fixedDeltaTime = 0.02f * Time.timeScale;
						}
					}
				}
			}
		}
	}
	float endTime = 3;
	float waitTime = 0.3f;
	float timeBeforeFullSlowMo = 0.3f;
	bool isGG;

	public GameObject skippedAdOBJ, powerLimitPrompt;

	bool justFatalized;
	bool leave;
	public RectTransform timer;
	public Image timerFill;
	/// <summary>
	/// Called by a limb's collision reporter: v is the impact speed, f marks a fatal limb, fv its
	/// fatal speed, mp its score multiplier.
	/// </summary>
	public void wasHit (Transform limb, Transform thing, float v, bool f, float fv, Vector3 point, Vector3 normal, float mp) {
		int toAdd = 0;
		Color colorOfText = cw;
		// A fatal limb hit at or above its fatal speed disables all limb followers and may spawn
		// blood; only the first such hit marks death, starts slow motion and sets the multiplier.
		if (f) {
			if (v >= fv) {
				for (int i = 0; i < limbs.limbFollowList.Count; i++) {
					limbs.limbFollowList [i].enabled = false;
				}
				if (useBlood == 1) {
					int cblood = -1;
					// Rerolls until the pick differs from the previous blood prefab.
					while (cblood < 0 || cblood == lastBlood) {
						cblood = Random.Range (0, blood.Length);
					}
					lastBlood = cblood;
					Transform b = Instantiate (blood [cblood], point, Quaternion.LookRotation (normal));
					// Blood is pushed 0.12 into the surface, spun randomly about its normal and
					// parented to the struck object so it moves with it.
					b.Translate (normal * -0.12f, Space.World);
					b.Rotate (0, 0, Random.Range (0f, 360f));

					b.parent = thing;
				}
				if (!isDead) {
					timer.gameObject.SetActive (true);
					timerFill.fillAmount = 1;
					colorOfText = cr;
					justFatalized = true;
					if (useWords == 1) {
						Transform t = Instantiate (floatText, point, Quaternion.identity);
						if (isAndroid) {
							t.GetComponent<copyCamera> ().setText ("K.O. x" + (int)mp, 1);
						} else {
							t.GetComponent<copyCamera> ().setText ("FATAL x" + (int)mp, 1);
						}
						// Landscape screens get the word moved 0.7 back and doubled in size;
						// portrait screens 0.35 and 1.5 times.
						if (Screen.width > Screen.height) {
							t.Translate (Vector3.forward * -0.7f);
							t.localScale *= 2;
						} else {
							t.Translate (Vector3.forward * -0.35f);
							t.localScale *= 1.5f;
						}
					}
					isDead = true;

					if (useSlowmo == 1) {
						isSlowMo = true;
						audioSource.PlayOneShot (enterSlowmo, 0.4f);
					}


					isMultiplied = true;
					myMp = (int)mp;
				}
			}
		}
		// Hits at or above the fatal speed score v·1000·mp·1.1 unless this call just killed, e.g.
		// v 10, mp 2 gives 22000. Hits from speed 3 up score v·1000·mp, and slower ones score
		// nothing.
		if (v >= fv) {
			if (!justFatalized) {
				toAdd = (int)(v * 1000 * mp * 1.1);
				// Colour ramps from white through yellow to red as v rises to 1.3 times the fatal
				// speed.
				colorOfText = getColor (v / (fv * 1.3f));
				if (!isAndroid) {
					if (useWords == 1) {
						// A word pops on hits 1, 4, 7 and so on: currentHits cycles 1, 2, 3, and
						// the next pop resets it to 1.
						if (currentHits == maxHits || currentHits == 0) {
							Transform t = Instantiate (floatText, point, Quaternion.identity);
							// The integer form of Range excludes 9, so rand is 0 to 8.
							int rand = Random.Range (0, 9);
							if (rand == 0) {
								t.GetComponent<copyCamera> ().setText ("SNAP", v / (fv * 1.3f));
							} else if (rand == 1) {
								t.GetComponent<copyCamera> ().setText ("CRACK", v / (fv * 1.3f));
							} else if (rand == 2) {
								t.GetComponent<copyCamera> ().setText ("CRUNCH", v / (fv * 1.3f));
							} else if (rand == 3) {
								t.GetComponent<copyCamera> ().setText ("BANG", v / (fv * 1.3f));
							} else if (rand == 4) {
								t.GetComponent<copyCamera> ().setText ("CLICK", v / (fv * 1.3f));
							} else if (rand == 5) {
								t.GetComponent<copyCamera> ().setText ("POP", v / (fv * 1.3f));
							} else if (rand == 6) {
								t.GetComponent<copyCamera> ().setText ("SMACK", v / (fv * 1.3f));
							} else if (rand == 7) {
								t.GetComponent<copyCamera> ().setText ("THUD", v / (fv * 1.3f));
							} else if (rand == 8) {
								t.GetComponent<copyCamera> ().setText ("OOF", v / (fv * 1.3f));
							} else {
								t.GetComponent<copyCamera> ().setText ("OOF", v / (fv * 1.3f));
							}
							t.Translate (Random.Range (0f, 1f) > 0.5f ? Vector3.right * Random.Range (0.2f, 0.4f) : Vector3.right * Random.Range (-0.2f, -0.4f));
							t.Translate (Random.Range (0f, 1f) > 0.5f ? Vector3.up * Random.Range (0.2f, 0.4f) : Vector3.up * Random.Range (-0.2f, -0.4f));
							// Word size grows with impact: 0.07 × v × mp × 1.1 times its prefab
							// scale.
							t.localScale *= 0.07f * (v * mp * 1.1f);
							t.GetComponent<copyCamera> ().addRotOffset (Random.Range (-40f, 40f));
							currentHits = 1;
						} else {
							currentHits++;
						}
					}
				}
			}
			// Volumes scale with speed: v 7 gives 0.2 for the break and 0.105 for the collision
			// sound.
			audioSource.PlayOneShot (boneBreaks [Random.Range (0, boneBreaks.Length)], 0.4f * Mathf.Clamp (v / 14, 0.1f, 1));
			audioSource.PlayOneShot (collisions [Random.Range (0, collisions.Length)], 0.3f * Mathf.Clamp (v / 20, 0, 1));
		} else if (v >= 3) {
			toAdd = (int)(v * 1000 * mp);
			// Colour fraction runs from 0 at speed 3 to 1 at the fatal speed.
			colorOfText = getColor ((v - 3) / (fv - 3));
			audioSource.PlayOneShot (genericCollision [Random.Range (0, genericCollision.Length)], 0.3f * Mathf.Clamp (v / 10, 0, 1));
		}
		// A scoring hit during the trickle moves the whole pending amount into the total at once,
		// then restarts the 1.2 s window.
		if (toAdd > 0) {
			if (isTrickling) { 
				totalScoreDisplay.text = string.Empty + (int.Parse (cumulitiveScore.text.Substring (1)) + int.Parse (totalScoreDisplay.text));
				cumulitiveScore.text = string.Empty;
				isTrickling = false;
			}
			isTrickling = false;
			timerFill.fillAmount = 1;
			scoreWaitTime = 1.2f;
			secondaryWaitTimer = 1;
			// The previous hit's points move from lastScore into the pending sum, and this hit
			// takes lastScore, so the pending label trails by one hit; the multiplier prefix is
			// removed before adding and put back after.
			if (lastScore.text != string.Empty) {
				int i = int.Parse (lastScore.text.Substring (1));
				if (cumulitiveScore.text != string.Empty) {
					if (cumulitiveScore.text.StartsWith (myMp + "x ")) {
						cumulitiveScore.text = cumulitiveScore.text.Substring (3);
					}
					cumulitiveScore.text = "+" + (int.Parse (cumulitiveScore.text.Substring (1)) + i);
				} else {
					cumulitiveScore.text = "+" + i;
				}
				int x = int.Parse (cumulitiveScore.text.Substring (1));
				cumulitiveScore.color = getColor (x / 150000f);
				float fs = x / 150000f;
				fs = fs > 1.3f ? 1.3f : fs;
				cumulitiveScore.transform.localScale = Vector3.one * (0.13f + 0.07f * fs);
				if (isMultiplied) {
					cumulitiveScore.text = myMp + "x " + cumulitiveScore.text;
				}
			}
			lastScore.text = "+" + toAdd;
			lastScore.color = colorOfText;
		}
		// Cleared so that only the fatal call itself skips the impact score.
		justFatalized = false;
	}

	/// <summary>
	/// Maps 0 to white, 0.5 to yellow and 1 or more to red; 0.25 is halfway from white to yellow,
	/// and negatives stay white because Lerp clamps.
	/// </summary>
	public Color getColor (float f) {
		if (f > 1) {
			f = 1;
		}
		if (f < 0.5f) {
			return Color.Lerp (cw, cy, f * 2);
		} else {
			return Color.Lerp (cy, cr, (f - 0.5f) * 2);
		}
	}
}
