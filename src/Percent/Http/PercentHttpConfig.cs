/*
 * Holds the string constants shared by the HTTP code: the service host, URL separators, request
 * paths, short resource keys used in requests, and field names used for responses. Parameter uses
 * QUERY_STRING, AND and EQUAL when it appends query parameters. The fields are static readonly
 * rather than const, so their values are read at run time instead of being copied into calling
 * code.
 */
using UnityEngine;

namespace Percent.Http
{
	public class PercentHttpConfig {
		internal static readonly string HOST = "https://api.gamestudio.example";
		internal static readonly string SLASH = "/";
		internal static readonly string QUERY_STRING = "?";
		internal static readonly string EQUAL = "=";
		internal static readonly string COMMA = ",";
		internal static readonly string AND = "&";
		
		// request url - get
		internal static readonly string GET_REQ_LOG = "/v3/l";
		/// <summary>
		/// GET_REQ_LOG holds the same text as GET_REQ_V3 + SLASH + REQ_RESOURCE_LOG ("/v3" + "/" +
		/// "l"), but it is written out as its own literal rather than built from them.
		/// </summary>
		internal static readonly string GET_REQ_V3 = "/v3";

		// request resource - get
		internal static readonly string REQ_RESOURCE_LOG = "l";

		// request resource - post
		internal static readonly string REQ_RESOURCE_IDENTIFIER = "i";
		internal static readonly string REQ_RESOURCE_REFERRER = "r";
		/// <summary>
		/// Several keys share a value: IDENTIFIER and INSTALL are both "i", and PRICE and PAYMENT
		/// are both "p". Only the calling context tells them apart.
		/// </summary>
		internal static readonly string REQ_RESOURCE_INSTALL = "i";
		internal static readonly string REQ_RESOURCE_ACCESS = "a";
		internal static readonly string REQ_RESOURCE_AD = "ad";
		internal static readonly string REQ_RESOURCE_CLICK = "c";
		internal static readonly string REQ_RESOURCE_EXPOSE = "e";
		internal static readonly string REQ_RESOURCE_PRICE = "p";
		internal static readonly string REQ_RESOURCE_PAYMENT = "p";
		internal static readonly string REQ_RESOURCE_ID = "rid";

		/// <summary>
		/// Among the promotion type codes, IMAGE uses the same "i" and PLAYABLE the same "p" as the
		/// resource keys above.
		/// </summary>
		internal static readonly string REQ_RESOURCE_PROMOTION_TYPE_IMAGE = "i";
		internal static readonly string REQ_RESOURCE_PROMOTION_TYPE_SLIDE = "s";
		internal static readonly string REQ_RESOURCE_PROMOTION_TYPE_VIDEO = "v";
		internal static readonly string REQ_RESOURCE_PROMOTION_TYPE_PLAYABLE = "p";
		internal static readonly string REQ_RESOURCE_PROMOTION_TYPE_BADGE = "b";
		internal static readonly string REQ_RESOURCE_PRIVACY_POLICY = "privacyPolicy";


		// response status - get, post
		internal static readonly string RES_STATUS = "STATUS";
		internal static readonly string RES_LOCATION = "Location";
		internal static readonly string RES_PARAM_BADGE_POOL = "badgePool";
		internal static readonly string RES_PARAM_GAME_ID = "gameId";
		internal static readonly string RES_PARAM_ICON_URL = "iconUrl";
		internal static readonly string RES_PARAM_STORE_URL = "storeUrl";
		// response status - get, post ad
		internal static readonly string RES_PARAM_CROSSPROMOTION_DATA = "cp";
		internal static readonly string RES_PARAM_CROSSPROMOTION_TYPE = "type";
		internal static readonly string RES_PARAM_RESOURCE_URL = "resourceUrls";
		internal static readonly string RES_PARAM_INTERSTITIAL_INTERVAL = "interstitialInterval";
		internal static readonly string RES_PARAM_EXTRA_DATA = "extraData";
		/// <summary>
		/// RES_PARAM_RID has the same text, "rid", as REQ_RESOURCE_ID.
		/// </summary>
		internal static readonly string RES_PARAM_RID = "rid";
		internal static readonly string RES_PARAM_COUNTRY_CODE = "cc";

		// response status - get privacy
		internal static readonly string RES_PARAM_PRIVACY_POLICY_VERSION = "version";
	}
}
