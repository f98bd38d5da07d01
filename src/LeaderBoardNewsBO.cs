/*
 * One news entry linked to a gang, holding an id, gang id, sent value, text and title, timestamp,
 * gold and cash amounts, category and item id as plain properties.
 */
using System;

public class LeaderBoardNewsBo
{
	int _id;
	int _gangid;
	int _sent;
	string _news;
	/// <summary>
	/// Defaults to DateTime.MinValue until set, because the constructor assigns nothing.
	/// </summary>
	DateTime _datetime;
	int _gold;
	double _cash;
	/// <summary>
	/// Kept as a double rather than an int like the other ids, so exact comparisons against
	/// category numbers go through floating point.
	/// </summary>
	double _newscategory;
	string _newsTitle;
	int _itemid;
	public LeaderBoardNewsBo () {
	}

	public int id {
		get {
			return _id;
		}
		set	 {
			_id = value;
		}
	}
	public int gangid {
		get {
			return _gangid;
		}
		set	 {
			_gangid = value;
		}
	}
	public int sent {
		get {
			return _sent;
		}
		set	 {
			_sent = value;
		}
	}
	public string news {
		get {
			return _news;
		}
		set	 {
			_news = value;
		}
	}
	public DateTime datetime {
		get {
			return _datetime;
		}
		set	 {
			_datetime = value;
		}
	}
	public int gold {
		get {
			return _gold;
		}
		set	 {
			_gold = value;
		}
	}
	public double cash {
		get {
			return _cash;
		}
		set	 {
			_cash = value;
		}
	}

	public double newscategory {
		get {
			return _newscategory;
		}
		set	 {
			_newscategory = value;
		}
	}

	public string newsTitle {
		get {
			return _newsTitle;
		}
		set	 {
			_newsTitle = value;
		}
	}
	public int itemid {
		get {
			return _itemid;
		}
		set	 {
			_itemid = value;
		}
	}
}
