/*
 * Turns pointer drags over the selected character's body colliders into caress animation events,
 * and pays out coins from a limited pool. Update skips input under a chain of game-state checks,
 * stores the press position, and then raycasts on each held frame against the head, face, belly
 * and foot colliders in that order. It fires an animation event once the pointer has moved past a
 * small threshold. Head strokes also feed CaressCount, which spends from User.CoinsCaress.
 * RefreshCoins and Elapsed add coins back over time, up to MaxCoins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CaressController : MonoBehaviour 
{	
	[Serializable]
	public class CaressClass
	{
		public Collider Head;
		public Collider FaceLeft;
		public Collider FaceRight;
		public Collider Belly;
		public Collider Foot;
	}

	/// <summary>
	/// True while a RefreshCoins chain is running, so CaressCount does not start a second chain.
	/// </summary>
	private bool _refreshActive;

	/// <summary>
	/// Indexed by Character.Selected.Id - 1; SelectColliders copies one entry's colliders into the
	/// fields below.
	/// </summary>
	public CaressClass[] CaressColliders;
	Collider _headSelected;	
	Collider _faceLeftSelected;
	Collider _faceRightSelected;
	Collider _bellySelected;
	Collider _footSelected;
	
	Vector2 _pos;
	
	public int MaxCoins = 5;
	public float TimeToRefreshCoin = 15.0f;
	public int CaressTimesToWinCoin = 50;

	/// <summary>
	/// Head strokes counted toward the next coin; set back to zero when a coin is paid.
	/// </summary>
	private int	_caress = 0;

	private Vector3 _point;

	// Use this for initialization
	void Start() 
	{
		SelectColliders();

		if (User.CoinsCaress < MaxCoins){
			_refreshActive = true;
			StartCoroutine(RefreshCoins());
		}
	}
	
	// Update is called once per frame
	void Update()
    {
		if (User.SecureDelayInteractuate)
			return;		
		if (!User.CanInteractuate)
			return;
		if (Character.Selected.InTrain)
			return;		
		if (Character.Selected.IsSleeping)
			return;
		if (Character.Selected.CurrentZoneEnum == Character.Zone.MinigameZone)
			return;
		if (!User.TutorialDone && !User.TutorialCaressScreen)
        	return;
		if (User.ZoneChanging)
			return;

        // The press frame only records the position; movement is measured from the next held frame
        // on.
        if (Input.GetMouseButtonDown(0))
        {
			_pos = Input.mousePosition;
		}
        else if(Input.GetMouseButton(0))
		{
			var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;		
			
			// Because of the else-if chain, only the first collider hit counts in a frame, so
			// overlaps resolve as head, left face, right face, belly, foot.
			if (_headSelected.Raycast (ray, out hit, 100.0f))
			{
				// The head needs more than 1 pixel of movement, the face and belly more than 5,
				// and the foot more than 6.
				if (Vector2.Distance(_pos, Input.mousePosition) > 1){

					_point = hit.point; // Obtengo el punto de toque en el mundo

					// Only characters above level 1 earn coins, but the head animation plays at
					// any level.
					if (Character.Selected.Level > 1){
						CaressCount();
					}

					EventManager.Anim.OnCaressHead();
				}
			}
			else if (_faceLeftSelected.Raycast (ray, out hit, 100.0f))
			{
				if (Vector2.Distance(_pos, Input.mousePosition) > 5)
					EventManager.Anim.OnCaressFaceLeft();
			}
			else if (_faceRightSelected.Raycast (ray, out hit, 100.0f))
			{
				if (Vector2.Distance(_pos, Input.mousePosition) > 5)
					EventManager.Anim.OnCaressFaceRight();
			}
			else if (_bellySelected.Raycast (ray, out hit, 100.0f))
			{	
				if (Vector2.Distance(_pos, Input.mousePosition) > 5)
					EventManager.Anim.OnCaressBelly();
			}
			else if (_footSelected.Raycast (ray, out hit, 100.0f))
			{
				if (Vector2.Distance(_pos, Input.mousePosition) > 6)
					EventManager.Anim.OnCaressFoot();
			}
			
			// Updated on every held frame, so each distance check compares against the previous
			// frame, not the press point.
			_pos = Input.mousePosition;
		}
	}

	void CaressCount()
	{
		if (Character.Selected.IsSleeping)
			return;

		if (User.CoinsCaress > 0)
		{
			_caress++;

			// With the default of 50, the 50th qualifying head frame pays 1 currency at the touch
			// point and lowers the pool. Once the pool is at zero, strokes stop counting.
			if (_caress >= CaressTimesToWinCoin){
				_caress = 0;
				User.CoinsCaress -= 1;

				if (!_refreshActive){
					_refreshActive = true;
					StartCoroutine(RefreshCoins());
				}

				EventManager.OnWinCurrency(1, _point);
			}
		}
	}


	/// <summary>
	/// Each run waits TimeToRefreshCoin seconds, adds one coin if below MaxCoins, and restarts
	/// itself until the pool is full. For example, from 3 of 5 with 15 s, two runs fill it in 30 s.
	/// </summary>
	IEnumerator RefreshCoins()
	{
		yield return new WaitForSeconds(TimeToRefreshCoin);

		if (User.CoinsCaress < MaxCoins)
			User.CoinsCaress += 1;
		
		if(User.CoinsCaress < MaxCoins)
		{
			StartCoroutine(RefreshCoins());
		}
		else{
			_refreshActive = false;
		}
	}
	
	void SelectColliders()
	{
		_headSelected = CaressColliders[Character.Selected.Id -1].Head;
		_faceLeftSelected = CaressColliders[Character.Selected.Id -1].FaceLeft;
		_faceRightSelected = CaressColliders[Character.Selected.Id -1].FaceRight;
		_bellySelected = CaressColliders[Character.Selected.Id -1].Belly;
		_footSelected = CaressColliders[Character.Selected.Id -1].Foot;
	}

	/// <summary>
	/// Adds the rounded number of refresh periods in s, then caps at MaxCoins. For example, 40 s /
	/// 15 = 2.67 rounds to 3 coins.
	/// </summary>
	private void Elapsed(float s)
	{
		User.CoinsCaress += Mathf.RoundToInt(s / TimeToRefreshCoin);

		if (User.CoinsCaress >= MaxCoins)
			User.CoinsCaress = MaxCoins;
	}

	public void OnEnable()
	{	
		EventManager.CharacterChanged += SelectColliders;
		EventManager.SecondsElapsed += Elapsed;
	}
	
	public void OnDisable()
	{		
		EventManager.CharacterChanged -= SelectColliders;
		EventManager.SecondsElapsed -= Elapsed;
	}

}
