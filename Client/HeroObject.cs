/*
 * Holds a hero's live stats in a Unity component and announces changes: most setters store the
 * value, sometimes clamped, and raise a matching event for listeners. Speed and weight come from
 * multiplying the factors in the buff dictionaries when UpdateSpeed or UpdateWeight is called.
 * Each instance takes an id from a shared counter in Start, and destruction raises OnDie with the
 * hero's name.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Core;
using Assets.Code.Models.PlayerSpecialSkill;
using Assets.Code.Settings;
using UnityEngine;
using Object = System.Object;

public class HeroObject : MonoBehaviour
{
	/// <summary>
	/// Shared by all heroes; ids count up in the order their Start runs, and InstanceId reads 0
	/// before then.
	/// </summary>
	private static int _instanceCounter;

	//property
	private int _instanceId;
	public string _name;
	public DateTime BornTime;
	public string Location;

	private int _comboCount;
	private uint _score;
	private int _rampage;
	public int MaxRampageValue;
	private int _rankId;
	private int _currentHp;
	private int _maxHp;
	private float _leftComboTime;
	private int _carryCount;
	private int _maxCarryCount;
	private int _maxExp;
	private int _curExp;
	private int _level;
	private int _starNum;
	public int HatId;
	public int GlassId;
	private bool _invisible;
	private bool _crossingFlag;
	private bool _viewSizeFlag;
	private bool _lockSkillFlag;

	private float _speed = 1.0f;

	public event Action<float> OnComboCDChanged;
	public event Action<int> OnComboChanged;
	public event Action<int> OnRampageChanged;
	public event Action<string, uint> OnScoreChanged; // name score
	//event
	public event Action<string> OnDie;
	public event Action<float> OnSpeedUpUpdated;
	public event Action<float> OnWeightUpdated;
	public event Action<int> OnRankChanged;
	public event Action<int, bool> OnHpChanged;
	public event Action<bool> OnInvisibleChanged;
	public event Action<bool> OnCrossingChanged;
	public event Action<bool> OnViewSizeChanged;
	public event Action<bool> OnLockedSkill;
	public event Action<bool,float> OnOctopusChanged;
	public event Action<bool,float> OnIceBlockChanged;
	public event Action<int, bool> OnMaxHpChanged;
	public event Action<int> OnCarryCountChanged;
	public event Action<int, bool> OnMaxCarryCountChanged;

	public event Action<int> OnMaxExpChanged;
	public event Action<int> OnCurrentExpChanged;
	public event Action<int> OnLevelChanged;
	public event Action<int> OnStarNumChanged;
	public event Action<string> OnNameChanged;
	public int ShapeId = 1;
	public int FaceId = 1;

	/// <summary>
	/// Keyed by BuffKeyTuple through a custom comparer; the speed and weight values are factors
	/// that UpdateSpeed and UpdateWeight multiply together.
	/// </summary>
	public Dictionary<BuffKeyTuple, float> SpeedBuffList = new Dictionary<BuffKeyTuple, float>(BuffKeyTupleComparer.Instance);
	public Dictionary<BuffKeyTuple, float> WeightBuffList = new Dictionary<BuffKeyTuple, float>(BuffKeyTupleComparer.Instance);
	public Dictionary<BuffKeyTuple, float> ForceBuffList = new Dictionary<BuffKeyTuple, float>(BuffKeyTupleComparer.Instance);
	public float ComboMaxTime = 25f;

    public static float MaxScaler = 2f;
    public static float MinScaler = 0.5f;

	public HeroObject()
	{
	}

	public int InstanceId
	{
		get { return _instanceId; }
	}

	public string Name
	{
		get { return _name; }
		set
		{
			_name = value;
			if (OnNameChanged != null)
				OnNameChanged(_name);
		}
	}

	/// <summary>
	/// 连击数
	/// </summary>
	public int ComboCount
	{
		get { return _comboCount; }
		set
		{
			if (_comboCount != value)
			{
				_comboCount = value;
				if (OnComboChanged != null) OnComboChanged(_comboCount);
			}
		}
	}

	public uint Score
	{
		get { return _score; }
		set
		{
			// Raises the event on every set, even when the score is unchanged.
			_score = value;
			if (OnScoreChanged != null)
				OnScoreChanged(_name, value);
		}
	}

    #region Rampage

    /// <summary>
    /// 怒气值
    /// </summary>
    public int Rampage
    {
        get { return _rampage; }
        set
        {
            // Only the top is clamped: with MaxRampageValue 100, setting 150 stores 100, while
            // negative values pass through.
            if (value >= MaxRampageValue)
            {
                value = MaxRampageValue;
            }
            if (_rampage != value)
            {
                _rampage = value;
                if (OnRampageChanged != null)
                    OnRampageChanged(_rampage);
            }
        }
    }

	#endregion


	public int RankId
	{
		get { return _rankId; }
		set
		{
			// The event fires before the field is stored, so handlers reading RankId still see the
			// old rank.
			if (_rankId != value)
			{
				if (OnRankChanged != null)
					OnRankChanged(value);
			}
			_rankId = value;
		}
	}

	public int CurrentHp
	{
		get { return _currentHp; }
		set
		{
			// MaxHp must be set before CurrentHp because the clamp uses it, so with MaxHp 0 any
			// value becomes 0. Example: with MaxHp 100 and current HP 100, setting 120 reports 100
			// with healUp true.
			if (_currentHp != value)
			{
				bool healUp = _currentHp < value;
				_currentHp = Mathf.Clamp(value, 0, MaxHp);
				if (OnHpChanged != null)
					OnHpChanged(_currentHp, healUp);
			}
			// The stored value is always clamped to 0..MaxHp, matching what the event reports.
			_currentHp = Mathf.Clamp(value, 0, MaxHp);
		}
	}

	public int MaxHp
	{
		get { return _maxHp; }
		set
		{
			if (_maxHp != value)
			{
				// The event gets the size and direction of the change: going from 100 to 80
				// reports (20, false). CurrentHp is not re-clamped when MaxHp drops.
				int change = value - _maxHp;
				_maxHp = value;
				if( OnMaxHpChanged != null) OnMaxHpChanged( Math.Abs(change), change >= 0);
			}
		}
	}

	public float LeftComboTime
	{
		get { return _leftComboTime; }
		set
		{
			_leftComboTime = value;
		}
	}

	/// <summary>
	/// 当前拿取的物体数量
	/// </summary>
	public int CarryCount
	{
		get { return _carryCount; }
		set
		{
			if (_carryCount != value)
			{
				// Clamped to 0..MaxCarryCount, so MaxCarryCount must be set first; the event fires
				// on every set, changed or not.
				_carryCount = Mathf.Clamp(value, 0, MaxCarryCount);
			}
			if (OnCarryCountChanged != null) OnCarryCountChanged(_carryCount);
		}
	}

	/// <summary>
	/// 同时可拿取的最大的物体数
	/// </summary>
	public int MaxCarryCount
	{
		get { return _maxCarryCount; }
		set
		{
			if (_maxCarryCount != value)
			{
				// Reports size and direction the same way as MaxHp; CarryCount is not re-clamped.
				int change = value - _maxCarryCount ;
				_maxCarryCount = value;
				if(OnMaxCarryCountChanged != null) OnMaxCarryCountChanged(Math.Abs(change), change >= 0);
			}
		}
	}

	public int MaxExp
	{
		get { return _maxExp; }
		set
		{
			if (_maxExp != value)
			{
				// The exp, level and star setters raise their events only on a real change.
				_maxExp = value;

				if (OnMaxExpChanged != null)
					OnMaxExpChanged(value);
			}
		}
	}

	public int CurrentExp
	{
		get { return _curExp; }
		set
		{
			if (_curExp != value)
			{
				_curExp = value;

				if (OnCurrentExpChanged != null)
					OnCurrentExpChanged(value);
			}
		}
	}

	public int Level
	{
		get { return _level; }
		set
		{
			if (_level != value)
			{
				_level = value;

				if (OnLevelChanged != null)
					OnLevelChanged(_level);
			}
		}
	}

	public int StarNum
	{
		get { return _starNum; }
		set
		{
			if (_starNum != value)
			{
				_starNum = value;
				
				if (OnStarNumChanged != null)
					OnStarNumChanged(_starNum);
			}
		}
	}

	public float Speed
	{
		get { return _speed; }
	}

	public bool Invisible
	{
		get { return _invisible; }
		set
		{
			// Each flag setter raises its event every time, even when the value is unchanged.
			_invisible = value;
			if (OnInvisibleChanged != null)
				OnInvisibleChanged(_invisible);
		}
	}

	public bool CrossingFlag
	{
		get { return _crossingFlag; }
		set
		{
			_crossingFlag = value;
			if (OnCrossingChanged != null)
				OnCrossingChanged(_crossingFlag);
		}
	}

	public bool ViewSizeFlag
	{
		get { return _viewSizeFlag; }
		set
		{
			_viewSizeFlag = value;
			if (OnViewSizeChanged != null)
				OnViewSizeChanged(_viewSizeFlag);
		}
	}

	public bool LockSkillFlag
	{
		get { return _lockSkillFlag; }
		set
		{
			_lockSkillFlag = value;
			if (OnLockedSkill != null)
			{
				OnLockedSkill(_lockSkillFlag);
			}
		}
	}

	//method
	private void Start()
	{
		_instanceId = _instanceCounter++;
	}

	private void OnDestroy()
	{
		//返回相应的hero_name:这样才能在目标框里面显示dead
		if (OnDie != null)
			OnDie(_name);
	}

	public void UpdateSpeed()
	{
		// Resets to 1 and multiplies every speed factor: factors 1.5 and 0.5 give 0.75, and an
		// empty list gives 1. The result is kept for Speed.
		_speed = 1.0f;
		foreach (var speedFactor in SpeedBuffList.Values)
		{
			_speed *= speedFactor;
		}

		if (OnSpeedUpUpdated != null)
			OnSpeedUpUpdated(_speed);
	}

	public void UpdateWeight()
	{
		// Weight is computed the same way but is only sent through OnWeightUpdated, not stored.
		float weight = 1.0f;
		foreach (var weightChange in WeightBuffList.Values)
		{
			weight *= weightChange;
		}
		
		if (OnWeightUpdated != null)
			OnWeightUpdated(weight);
	}

	public void UpdateOctopus(bool isOn, float time)
	{
		// Octopus and ice-block changes are only forwarded to listeners; no state is kept here.
		if(OnOctopusChanged != null) OnOctopusChanged(isOn , time) ;
	}

	public void UpdateIceBlock(bool isOn, float time)
	{
		if(OnIceBlockChanged != null) OnIceBlockChanged(isOn , time) ;
	}
}
