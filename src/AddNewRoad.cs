/*
 * Spawns the next stretch of an endless road from object pools held by GameController, then places
 * buildings, traffic cars and pickups ahead of it. OnEnable picks a road style from the wave
 * number, makes the collider solid and starts a half-second distance check. OnCollisionEnter fires
 * when a "TransparentBox" object hits the collider: it activates a pooled road 150 units ahead and
 * fills the area beyond it. CheckDistance later retires the parent piece once the main car is 180
 * units past it, and moves the road block. Every pool is a shared GameController array, and an
 * entry counts as free when it is inactive in the hierarchy.
 */
using UnityEngine;

public class AddNewRoad : MonoBehaviour {
	/// <summary>
	/// Shared game state that this script reads and writes: the wave number, the changeWave and
	/// gameOver flags, the main car, the road block and every pool used here. It must be assigned
	/// before the object is enabled, because OnEnable reads it at once.
	/// </summary>
	public GameController gc;
	/// <summary>
	/// Holds 0, 1 or 2, set in OnEnable. It selects both the road pool and the traffic lane layout
	/// in OnCollisionEnter.
	/// </summary>
	private int currentRoadStyle;
	/// <summary>
	/// Number of spawn passes per road piece. Pass j places its car 190 + 30*j units ahead, so the
	/// default of 2 gives offsets of 190 and 220.
	/// </summary>
	private int totalCarsToSpawn = 2;

	private void OnEnable() {
		// Polls every half second, starting half a second after the piece is enabled.
		// CheckDistance and OnDisable both cancel it.
		InvokeRepeating ("CheckDistance", 0.5f, 0.5f);
		this.gameObject.GetComponent<BoxCollider>().enabled = true;
		// OnCollisionEnter only fires on a solid collider. That method disables the collider after
		// its first hit, and this line re-arms it each time the piece is reused.
		this.gameObject.GetComponent<BoxCollider>().isTrigger = false;
		// The tests run from 4 down to 2, so the first matching divisor wins. Wave 12 gives 2,
		// wave 6 gives 0, wave 10 gives 1, wave 0 gives 2, and every odd wave gives 0.
		if(gc.currentWave%4 == 0) {
			currentRoadStyle = 2;
		}
		else if(gc.currentWave%3 == 0) {
			currentRoadStyle = 0;
		}
		else if(gc.currentWave%2 == 0) {
			currentRoadStyle = 1;
		}
		else {
			currentRoadStyle = 0;
		}
	}

	private void CheckDistance() {
		if(!gc.gameOver) {
			// The piece is retired once the main car is more than 180 units beyond it in z.
			// Nothing happens after game over.
			if(gc.mainCar.transform.position.z > gameObject.transform.position.z+180f) {
				// Deactivating the parent also deactivates this object, so OnDisable runs right
				// here and turns the collider into a trigger. The next two lines run afterwards
				// and leave the collider enabled and solid for when the piece is reused.
				gameObject.transform.parent.gameObject.SetActive(false);
				this.gameObject.GetComponent<BoxCollider>().enabled = true;
				this.gameObject.GetComponent<BoxCollider>().isTrigger = false;
				// Only the road block's z changes: it moves to 130 units past this trigger and
				// keeps its x and y.
				gc.roadBlock.transform.position = new Vector3(gc.roadBlock.transform.position.x, gc.roadBlock.transform.position.y, gameObject.transform.position.z+130f);
				// Stops the repeating check, which OnDisable has already cancelled during the
				// deactivation above.
				CancelInvoke ();
			}
		}
	}

	private void OnDisable() {
		// Leaves a deactivated piece's collider as a trigger. When deactivation comes from
		// CheckDistance, that method overrides this straight afterwards.
		this.gameObject.GetComponent<BoxCollider>().isTrigger = true;
		CancelInvoke ();
	}

	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Handles one hit per activation. The collider is disabled immediately so the same piece
	/// cannot spawn a second road, and OnEnable re-enables it on reuse.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		if(col.gameObject.tag == "TransparentBox") {
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			GameObject newRoad = null;
			// A pending wave change is consumed here, so only the first piece hit after it is set
			// spawns a "Begin" road. Style 1 takes pooledRoadBegin1, style 2 takes
			// pooledRoadBegin3, and style 0 takes pooledRoadBegin2.
			if (gc.changeWave) {
				gc.changeWave = false;
				if (currentRoadStyle == 1) {
					// Scans the first gc.pooledRoads entries and takes the first inactive one. If
					// all are active, newRoad stays null and no road piece is placed, but the
					// buildings and traffic below are still spawned.
					for (int i = 0; i < gc.pooledRoads; i++) {
						if (!gc.pooledRoadBegin1 [i].activeInHierarchy) {
							newRoad = gc.pooledRoadBegin1 [i];
							// New pieces sit at x=0, y=0, 150 units ahead of this trigger in z.
							newRoad.transform.position = new Vector3 (0, 0, transform.position.z + 150f);
							newRoad.SetActive (true);
							break;
						}
					}
				} else if (currentRoadStyle == 2) {
					for (int i = 0; i < gc.pooledRoads; i++) {
						if (!gc.pooledRoadBegin3 [i].activeInHierarchy) {
							newRoad = gc.pooledRoadBegin3 [i];
							newRoad.transform.position = new Vector3 (0, 0, transform.position.z + 150f);
							newRoad.SetActive (true);
							break;
						}
					}
				} else {
					for (int i = 0; i < gc.pooledRoads; i++) {
						if (!gc.pooledRoadBegin2 [i].activeInHierarchy) {
							newRoad = gc.pooledRoadBegin2 [i];
							newRoad.transform.position = new Vector3 (0, 0, transform.position.z + 150f);
							newRoad.SetActive (true);
							break;
						}
					}
				}
			} else {
				// Without a wave change, style 0 takes pooledRoad2, style 2 takes pooledRoad3, and
				// style 1 takes pooledRoad1.
				if (currentRoadStyle == 0) {
					for (int i = 0; i < gc.pooledRoads; i++) {
						if (!gc.pooledRoad2 [i].activeInHierarchy) {
							newRoad = gc.pooledRoad2 [i];
							newRoad.transform.position = new Vector3 (0, 0, transform.position.z + 150f);
							newRoad.SetActive (true);
							break;
						}
					}
				} else if (currentRoadStyle == 2) {
					for (int i = 0; i < gc.pooledRoads; i++) {
						if (!gc.pooledRoad3 [i].activeInHierarchy) {
							newRoad = gc.pooledRoad3 [i];
							newRoad.transform.position = new Vector3 (0, 0, transform.position.z + 150f);
							newRoad.SetActive (true);
							break;
						}
					}
				} else {
					for (int i = 0; i < gc.pooledRoads; i++) {
						if (!gc.pooledRoad1 [i].activeInHierarchy) {
							newRoad = gc.pooledRoad1 [i];
							newRoad.transform.position = new Vector3 (0, 0, transform.position.z + 150f);
							newRoad.SetActive (true);
							break;
						}
					}
				}
			}
			int buildingIndex = 0;
			// The integer Random.Range excludes its maximum, so with 10 buildings this picks 1 to
			// 8. Only indices below the picked count are considered.
			int buildingsTotal = Random.Range (1, gc.buildings.Length-1);
			int sideBuilding = 0;
			for(; buildingIndex < buildingsTotal;buildingIndex++) {
				// Buildings that are already active are skipped rather than moved, so fewer than
				// buildingsTotal may appear.
				if(!gc.buildings[buildingIndex].activeInHierarchy) {
					// Even indices go to x=-40 with identity rotation, and odd ones to x=40 with
					// rotation (0,180,0,0). Each building keeps its own y, and z steps 60 per
					// index: index 3 lands 190 + 180 = 370 units past this trigger.
					if(buildingIndex%2==0) {
						gc.buildings[buildingIndex].transform.position = new Vector3(-40f, gc.buildings[buildingIndex].transform.position.y, transform.position.z+190f+(60*buildingIndex));
						gc.buildings[buildingIndex].transform.rotation = Quaternion.identity;
						gc.buildings[buildingIndex].SetActive(true);
					}
					else {
						gc.buildings[buildingIndex].transform.position = new Vector3(40f, gc.buildings[buildingIndex].transform.position.y, transform.position.z+190f+(60*buildingIndex));
						gc.buildings[buildingIndex].transform.rotation = new Quaternion(0f,180f,0f,0f);
						gc.buildings[buildingIndex].SetActive(true);
					}
				}
			}
			//spawn cars
			//total cars to spawn = 2
			if(currentRoadStyle == 1) {
				// In style 1 traffic, each pass puts one car at x=2.5 or x=-2.5 and may add
				// pickups at the same x.
				for(int j = 0; j < totalCarsToSpawn;j++) {
					// Random.Range(1,10) yields 1 to 9, so this side is chosen with chance 4 in 9
					// and the other side with 5 in 9.
					if(Random.Range(1,10) < 5) {
						//left spawn
						int q = Random.Range (0, gc.carsObj.Length/2);
						for(int i = q; i < gc.carsObj.Length; i++) {
							//car show
							if(!gc.carsObj[i].activeInHierarchy) {
								// Resets the pooled car: its health goes back to originalHealth,
								// and every child returns to its parent's origin with no rotation.
								// This undoes any displacement left from the car's previous run.
								gc.carsObj [i].GetComponent <MyHealth>().health = gc.carsObj[i].GetComponent<MyHealth> ().originalHealth;
								for (int k = 0; k < gc.carsObj [i].transform.childCount; k++) {
									gc.carsObj [i].transform.GetChild (k).localRotation = Quaternion.identity;
									gc.carsObj [i].transform.GetChild (k).localPosition = new Vector3 (0f, 0f, 0f);
								}
								// The car for pass j sits 190 + 30*j units ahead of this trigger.
								gc.carsObj[i].transform.position = new Vector3 (2.5f, 10.79f, transform.position.z + 190f + (30 * j));
								gc.carsObj [i].transform.rotation = Quaternion.identity;
								gc.carsObj[i].SetActive(true);
								break;
							}

						}
						// The start index is 0 to Length-2, so the scan can only reach the last
						// allPowers entry by walking to it. The health check below handles that
						// entry separately.
						int r = Random.Range (0, gc.allPowers.Length-1);
						for (int i = r; i < gc.allPowers.Length; i++) {
							if(!gc.allPowers[i].activeInHierarchy) {
								// This fires only when gc.health is under 50. Random.Range(0,6)
								// gives 0 to 5, so "below 3" is a half chance; it then places the
								// last allPowers entry if that entry is inactive.
								if (gc.health < 50f && Random.Range (0, 6) < 3 && !gc.allPowers [gc.allPowers.Length - 1].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 1].SetActive (true);
									// The z offset is Random.Range(10,25)*j. On pass 0 that is 0,
									// so first-pass pickups land exactly 190 units ahead; on pass
									// 1 the offset is 10 to 24.
									gc.allPowers [gc.allPowers.Length - 1].transform.position = new Vector3 (2.5f, 10.61f, transform.position.z + 190f + (Random.Range (10, 25) * j));
								} 
								// The free entry found by the scan is placed on its own
								// independent half chance. The scan stops at the first free entry
								// whether or not it was placed.
								if (Random.Range (0, 6) >= 3) {
									gc.allPowers [i].SetActive (true);
									gc.allPowers [i].transform.position = new Vector3 (2.5f, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								} 
								break;
							}
						}
					} else {
						// This side uses x=-2.5 and gives cars rotation (0,180,0,0). Unlike the
						// branch above, it also places the second-to-last allPowers entry.
						int q = Random.Range (0, gc.carsObj.Length/2);
						for(int i = q; i < gc.carsObj.Length; i++) {
							//car show
							if(!gc.carsObj[i].activeInHierarchy) {
								gc.carsObj [i].GetComponent <MyHealth>().health = gc.carsObj[i].GetComponent<MyHealth> ().originalHealth;
								for (int k = 0; k < gc.carsObj [i].transform.childCount; k++) {
									gc.carsObj [i].transform.GetChild (k).localRotation = Quaternion.identity;
									gc.carsObj [i].transform.GetChild (k).localPosition = new Vector3 (0f, 0f, 0f);
								}
								gc.carsObj[i].transform.position = new Vector3 (-2.5f, 10.79f, transform.position.z + 190f + (30 * j));
								gc.carsObj [i].transform.rotation = new Quaternion (0f, 180f, 0f, 0f);
								gc.carsObj[i].SetActive(true);
								break;
							}
						}
						int r = Random.Range (0, gc.allPowers.Length-1);
						for (int i = r; i < gc.allPowers.Length; i++) {
							if(!gc.allPowers[i].activeInHierarchy) {
								if (gc.health < 50f && Random.Range (0, 6) < 3 && !gc.allPowers [gc.allPowers.Length - 1].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 1].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 1].transform.position = new Vector3 (-2.5f, 10.61f, transform.position.z + 190f + (Random.Range (10, 25) * j));
								} 
								if (Random.Range (0, 6) >= 3) {
									gc.allPowers [i].SetActive (true);
									gc.allPowers [i].transform.position = new Vector3 (-2.5f, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								}
								// This entry is placed whenever it is inactive, regardless of the
								// random rolls.
								if (!gc.allPowers [gc.allPowers.Length - 2].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 2].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 2].transform.position = new Vector3 (-2.5f, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								} 
								break;
							}
						}
					}
				}
			}
			else if(currentRoadStyle == 2) {
				// Style 2 traffic has three lane offsets per side, and the car and pickups share
				// the chosen x.
				for(int j = 0; j < totalCarsToSpawn;j++) {
					if(Random.Range(1,10) < 5) {
						// The first roll gives 3.25 with chance 4/9; otherwise a second roll gives
						// 10.25 with chance 4/9; otherwise x stays 7.5. Overall that is 3.25 at
						// 36/81, 10.25 at 20/81 and 7.5 at 25/81.
						float r = 7.5f;
						if (Random.Range (1, 10) < 5) {
							r = 3.25f;
						} else if (Random.Range (1, 10) < 5) {
							r = 10.25f;
						}
						//left spawn
						int q = Random.Range (0, gc.carsObj.Length/2);
						for(int i = q; i < gc.carsObj.Length; i++) {
							//car show
							if(!gc.carsObj[i].activeInHierarchy) {
								gc.carsObj [i].GetComponent <MyHealth>().health = gc.carsObj[i].GetComponent<MyHealth> ().originalHealth;
								for (int k = 0; k < gc.carsObj [i].transform.childCount; k++) {
									gc.carsObj [i].transform.GetChild (k).localRotation = Quaternion.identity;
									gc.carsObj [i].transform.GetChild (k).localPosition = new Vector3 (0f, 0f, 0f);
								}
								gc.carsObj[i].transform.position = new Vector3 (r, 10.79f, transform.position.z + 190f + (30 * j));
								gc.carsObj [i].transform.rotation = Quaternion.identity;
								gc.carsObj[i].SetActive(true);
								break;
							}
						}
						int p = Random.Range (0, gc.allPowers.Length-1);
						for (int i = p; i < gc.allPowers.Length; i++) {
							if(!gc.allPowers[i].activeInHierarchy) {
								if (gc.health < 50f && Random.Range (0, 6) < 3 && !gc.allPowers [gc.allPowers.Length - 1].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 1].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 1].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (10, 25) * j));
								} 
								if (Random.Range (0, 6) >= 3) {
									gc.allPowers [i].SetActive (true);
									gc.allPowers [i].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								}
								if (!gc.allPowers [gc.allPowers.Length - 2].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 2].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 2].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								} 
								break;
							}
						}
					} else {
						// Mirrors the positive side with -3.25, -10.25 or -7.5 at the same odds,
						// and cars get rotation (0,180,0,0).
						float r = -7.5f;
						if (Random.Range (1, 10) < 5) {
							r = -3.25f;
						} else if (Random.Range (1, 10) < 5) {
							r = -10.25f;
						}
						int q = Random.Range (0, gc.carsObj.Length/2);
						for(int i = q; i < gc.carsObj.Length; i++) {
							//car show
							if(!gc.carsObj[i].activeInHierarchy) {
								gc.carsObj [i].GetComponent <MyHealth>().health = gc.carsObj[i].GetComponent<MyHealth> ().originalHealth;
								for (int k = 0; k < gc.carsObj [i].transform.childCount; k++) {
									gc.carsObj [i].transform.GetChild (k).localRotation = Quaternion.identity;
									gc.carsObj [i].transform.GetChild (k).localPosition = new Vector3 (0f, 0f, 0f);
								}
								gc.carsObj[i].transform.position = new Vector3 (r, 10.79f, transform.position.z + 190f + (30 * j));
								gc.carsObj [i].transform.rotation = new Quaternion (0f, 180f, 0f, 0f);
								gc.carsObj[i].SetActive(true);
								break;
							}
						}
						int p = Random.Range (0, gc.allPowers.Length-1);
						for (int i = p; i < gc.allPowers.Length; i++) {
							if(!gc.allPowers[i].activeInHierarchy) {
								if (gc.health < 50f && Random.Range (0, 6) < 3 && !gc.allPowers [gc.allPowers.Length - 1].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 1].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 1].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (10, 25) * j));
								} 
								if (Random.Range (0, 6) >= 3) {
									gc.allPowers [i].SetActive (true);
									gc.allPowers [i].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								}
								if (!gc.allPowers [gc.allPowers.Length - 2].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 2].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 2].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								} 
								break;
							}
						}
					}
				}
			}
			else if(currentRoadStyle == 0) {
				// Style 0 traffic has two lanes per side.
				for(int j = 0; j < totalCarsToSpawn;j++) {
					if(Random.Range(1,10) < 5) {
						// Lane x is 3.25 with chance 4/9, otherwise 7.5. The negative side mirrors
						// this with -3.25 and -7.5.
						float r = 7.5f;
						if (Random.Range (1, 10) < 5) {
							r = 3.25f;
						}
						//left spawn
						int q = Random.Range (0, gc.carsObj.Length/2);
						for(int i = q; i < gc.carsObj.Length; i++) {
							//car show
							if(!gc.carsObj[i].activeInHierarchy) {
								gc.carsObj [i].GetComponent <MyHealth>().health = gc.carsObj[i].GetComponent<MyHealth> ().originalHealth;
								for (int k = 0; k < gc.carsObj [i].transform.childCount; k++) {
									gc.carsObj [i].transform.GetChild (k).localRotation = Quaternion.identity;
									gc.carsObj [i].transform.GetChild (k).localPosition = new Vector3 (0f, 0f, 0f);
								}
								gc.carsObj[i].transform.position = new Vector3 (r, 10.79f, transform.position.z + 190f + (30 * j));
								gc.carsObj [i].transform.rotation = Quaternion.identity;
								gc.carsObj[i].SetActive(true);
								break;
							}
						}
						int s = Random.Range (0, gc.allPowers.Length-1);
						for (int i = s; i < gc.allPowers.Length; i++) {
							if(!gc.allPowers[i].activeInHierarchy) {
								if (gc.health < 50f && Random.Range (0, 6) < 3 && !gc.allPowers [gc.allPowers.Length - 1].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 1].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 1].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (10, 25) * j));
								} 
								if (Random.Range (0, 6) >= 3) {
									gc.allPowers [i].SetActive (true);
									gc.allPowers [i].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								}
								// As in style 2, the second-to-last allPowers entry is placed
								// whenever it is inactive.
								if (!gc.allPowers [gc.allPowers.Length - 2].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 2].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 2].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								} 
								break;
							}
						}
					} else {
						float r = -7.5f;
						if (Random.Range (1, 10) < 5) {
							r = -3.25f;
						}
						int q = Random.Range (0, gc.carsObj.Length/2);
						for(int i = q; i < gc.carsObj.Length; i++) {
							//car show
							if(!gc.carsObj[i].activeInHierarchy) {
								gc.carsObj [i].GetComponent <MyHealth>().health = gc.carsObj[i].GetComponent<MyHealth> ().originalHealth;
								for (int k = 0; k < gc.carsObj [i].transform.childCount; k++) {
									gc.carsObj [i].transform.GetChild (k).localRotation = Quaternion.identity;
									gc.carsObj [i].transform.GetChild (k).localPosition = new Vector3 (0f, 0f, 0f);
								}
								gc.carsObj[i].transform.position = new Vector3 (r, 10.79f, transform.position.z + 190f + (30 * j));
								gc.carsObj [i].transform.rotation = new Quaternion (0f, 180f, 0f, 0f);
								gc.carsObj[i].SetActive(true);
								break;
							}
						}
						int s = Random.Range (0, gc.allPowers.Length-1);
						for (int i = s; i < gc.allPowers.Length; i++) {
							if(!gc.allPowers[i].activeInHierarchy) {
								if (gc.health < 50f && Random.Range (0, 6) < 3 && !gc.allPowers [gc.allPowers.Length - 1].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 1].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 1].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (10, 25) * j));
								} 
								if (Random.Range (0, 6) >= 3) {
									gc.allPowers [i].SetActive (true);
									gc.allPowers [i].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								}
								if (!gc.allPowers [gc.allPowers.Length - 2].activeInHierarchy) {
									gc.allPowers [gc.allPowers.Length - 2].SetActive (true);
									gc.allPowers [gc.allPowers.Length - 2].transform.position = new Vector3 (r, 10.61f, transform.position.z + 190f + (Random.Range (0, 25) * j));
								} 
								break;
							}
						}
					}
				}
			}

		}
	}
}
