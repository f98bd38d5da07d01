/*
 * Holds one respons whose Response starts as an empty string-to-string dictionary; the setter can
 * replace it, even with null.
 */
using UnityEngine;
using System.Collections.Generic;
public class FinalServerResponse {

	respons _ServerResponse;
	public FinalServerResponse () {
		_ServerResponse = new respons ();
		_ServerResponse.Response = new Dictionary<string, string> ();
	}
	public respons ServerResponse {
		get	 {
			return _ServerResponse;
		}
		set	 {
			_ServerResponse = value;
		}
	}

}
