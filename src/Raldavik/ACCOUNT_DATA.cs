/*
 * Holds the signed-in account's identifiers, session values and channel data as static fields
 * shared across the game.
 */
using UnityEngine;

using System;
namespace Raldavik
{
	public class ACCOUNT_DATA
	{
		public static string sns_id;
		public static string guest_sns_id;
		public static int sns_type;
		public static int store_type;
		public static int guest_type;
		
		
		public static long user_uid;
		public static string session_id;
		public static int dbno;
		public static int block_type;
		public static DateTime block_date;
		public static string json_key;
		
		public static string ProductCode;
		public static string ChannelId;
		public static string ChannelUserId;
		public static string Token;
		
		/// <summary>
		/// guest_type 1 returns guest_sns_id, 2 returns sns_id, and any other value returns an
		/// empty string.
		/// </summary>
		public static string GetSnsId()
		{
			if(guest_type == 1)
			{
				return guest_sns_id;	
			}
			else if (guest_type == 2)
			{
				return sns_id;	
			}	
			else
				return String.Empty;
		}
		
		/// <summary>
		/// For types other than 1 and 2 the id goes into both fields, yet GetSnsId returns an empty
		/// string for those types.
		/// </summary>
		public static void SetSnsId(string id, int guestType)
		{
			guest_type = guestType;
		
			if(guest_type == 1)
			{
				guest_sns_id = id;
			}
			else if(guest_type == 2)
			{
				sns_id = id;			
			}
			else
			{
				guest_sns_id = id;
				sns_id = id;	
			}
			
		}
		
		/// <summary>
		/// store_type always mirrors the SNS type set here.
		/// </summary>
		public static void SetSnsType(int type)
		{
			sns_type = type;
			store_type = sns_type;
		}
	};
}
