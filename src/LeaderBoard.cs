/*
 * Holds one leaderboard's data as get/set properties over private fields: category, name, count,
 * the user's position and total user count, gang entries, daily, weekly and monthly remaining
 * seconds and reward lists, and four Top*Percent values. Nothing is computed here; each property
 * only reads or writes its field. Instances start with empty reward lists and an empty ListGang,
 * while ArrListOfGangBO and the other fields keep their defaults.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeaderBoard {

	int _limitSize;
	int _type;
	/// <summary>
	/// Untyped list of entries that stays null until set, unlike the typed ListGang, so callers
	/// must check it before iterating.
	/// </summary>
	ArrayList _arrListOfGangBO;
	int _leaderBoardCategory;
	string _name;
	int _count;
	int _UserPosition;
	/// <summary>
	/// Stored as double although it is a count, so callers comparing it with the int UserPosition
	/// work in floating point.
	/// </summary>
	double _totalUserCount;
	/// <summary>
	/// The three remaining-second values are plain numbers with no clock behind them; they do not
	/// count down unless the caller sets them again.
	/// </summary>
	double _WeeklyRemainingSeconds;
	double _dailyRemainingSeconds;
	double _MonthlyRemainingSeconds;
	List<LeaderboarRewardBO> _dilyRewardLeaderBoard;

	List<LeaderboarRewardBO> _WeeklyRewardLeaderBoard;
	List<LeaderboarRewardBO> _MonthlyRewardLeaderBoard;


	/// <summary>
	/// Created by the field initializer, so ListGang is empty rather than null on a new instance;
	/// the setter can still replace it with null.
	/// </summary>
	List<gangBO> _listGang=new List<gangBO>();
	/// <summary>
	/// These four values default to 0 and are stored independently, with no ordering between them
	/// kept by this class.
	/// </summary>
	long _Top1Percent;
	long _Top5Percent;
	long _Top20Percent;
	long _Top50Percent;
	/// <summary>
	/// Assigns through the properties so each of the three reward lists starts empty and separate;
	/// later setters accept any list, including null.
	/// </summary>
	public LeaderBoard () {
		WeeklyRewardLeaderBoard=new List<LeaderboarRewardBO> ();
		dilyRewardLeaderBoard = new List<LeaderboarRewardBO> ();
		MonthlyRewardLeaderBoard = new List<LeaderboarRewardBO> ();
	}
	public int leaderBoardCategory {
		get {
			return _leaderBoardCategory;
		}
		set	 {
			_leaderBoardCategory = value;
		}
	}
	public string name {
		get {
			return _name;
		}
		set	 {
			_name = value;
		}
	}
	public int count {
		get {
			return _count;
		}
		set	 {
			_count = value;
		}
	}
	public int UserPosition {
		get {
			return _UserPosition;
		}
		set	 {
			_UserPosition = value;
		}
	}
	public double TotalUserCount {
		get {
			return _totalUserCount;
		}
		set	 {
			_totalUserCount = value;
		}
	}
	public List<gangBO> ListGang {
		get {
			return _listGang;
		}
		set	 {
			_listGang = value;
		}
	}

	public int LimitSize {
		get {
			return _limitSize;
		}
		set	 {
			_limitSize = value;
		}
	}

	public int Type {
		get {
			return _type;
		}
		set	 {
			_type = value;
		}
	}

	public ArrayList ArrListOfGangBO {
		get {
			return _arrListOfGangBO;
		}
		set	 {
			_arrListOfGangBO = value;
		}

	}

	public double WeeklyRemainingSeconds {
		get {
			return _WeeklyRemainingSeconds;
		}
		set	 {
			_WeeklyRemainingSeconds = value;
		}
	}
	public double dailyRemainingSeconds {
		get {
			return _dailyRemainingSeconds;
		}
		set	 {
			_dailyRemainingSeconds = value;
		}
	}
	public double MonthlyRemainingSeconds {
		get {
			return _MonthlyRemainingSeconds;
		}
		set	 {
			_MonthlyRemainingSeconds = value;
		}
	}


	public List<LeaderboarRewardBO> dilyRewardLeaderBoard {
		get {
			return _dilyRewardLeaderBoard;
		}
		set	 {
			_dilyRewardLeaderBoard = value;
		}
	}

	public List<LeaderboarRewardBO> WeeklyRewardLeaderBoard {
		get {
			return _WeeklyRewardLeaderBoard;
		}
		set	 {
			_WeeklyRewardLeaderBoard = value;
		}
	}
	public List<LeaderboarRewardBO> MonthlyRewardLeaderBoard {
		get {
			return _MonthlyRewardLeaderBoard;
		}
		set	 {
			_MonthlyRewardLeaderBoard = value;
		}
	}

	public long Top1Percent {
		get {
			return _Top1Percent;
		}
		set	 {
			_Top1Percent = value;
		}
	}
	public long Top5Percent {
		get {
			return _Top5Percent;
		}
		set	 {
			_Top5Percent = value;
		}
	}
	public long Top20Percent {
		get {
			return _Top20Percent;
		}
		set	 {
			_Top20Percent = value;
		}
	}
	public long Top50Percent {
		get {
			return _Top50Percent;
		}
		set	 {
			_Top50Percent = value;
		}
	}





}
