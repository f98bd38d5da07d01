/*
 * Holds one public string-to-string dictionary, Response, which stays null until assigned.
 */
using System.Collections.Generic;

public class respons
{
	public Dictionary<string, string> Response;
}
