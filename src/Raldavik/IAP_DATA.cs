/*
 * Static fields for one in-app purchase order, plus token fields for one store and channel fields
 * for another.
 */
using UnityEngine;

namespace Raldavik
{	
	public class IAP_DATA
	{
		public static int order_itemcode;
		public static long order_id;
		
		public static string market_tid;
		//구글용
		public static string access_token;
		public static int expires_in;
		public static string refresh_token;
		//원스토어용
		public static string callback_url;
		public static long channel_id;
		public static string channel_name;
		public static string channel_avatar;
		
	}
}
