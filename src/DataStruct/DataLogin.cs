/*
 * Serializable login data: a token and a player id, plus a user type and a user id.
 */
using System;
using UnityEngine;

namespace DataStruct
{
	[Serializable]
	public class DataLogin
    {
        //---- Temp Variabel ----//
        public string idToken;
        public string idPlayer;

        //---- Normal Variabel ----//
		public string userType;
		public string userId;
    }
}
