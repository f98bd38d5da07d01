/*
 * Plain data holder for an app's id, type, latest build number, market URL, update flag, alert
 * message and list-reset flag, where each property only reads or writes its backing field with no
 * checks.
 */
using UnityEngine;

public class AppInfo {
	private int _appId;
	private int _appType;
	private int _latestBuildNumber;
	private string appURL;



	/// <summary>
	/// Numbers start at 0 and the URL at empty, but the update flag, message and reset flag stay
	/// null until set, so readers must handle null.
	/// </summary>
	public AppInfo () {
		appId = 0;
		_appType = 0;
		_latestBuildNumber = 0;
		appURL = string.Empty;
	}

	public int appId {
		get {
			return _appId;
		}
		set	 {
			_appId = value;
		}
	}
	public int appType {
		get {
			return _appType;
		}
		set	 {
			_appType = value;
		}
	}
	public int latestBuildNumber {
		get {
			return _latestBuildNumber;
		}
		set	 {
			_latestBuildNumber = value;
		}
	}

	public string marketURL {
		get {
			return appURL;
		}
		set	 {
			appURL = value;
		}
	}

	string _isUpdateAvailable;
	public string isUpdateAvailable {
		get {
			return _isUpdateAvailable;
		}
		set	 {
			_isUpdateAvailable = value;
		}
	}
	string _alertMessage;
	public string message {
		get {
			return _alertMessage;
		}
		set	 {
			_alertMessage = value;
		}
	}

	/// <summary>
	/// Same string form as isUpdateAvailable.
	/// </summary>
	string _clearList;
	public string isResetLocalLists {
		get {
			return _clearList;
		}
		set	 {
			_clearList = value;
		}
	}
}
