/*
 * Holds static lookup tables of localized interface text. Each phrase is an array indexed by a
 * language's position in cLST_COUNTRY: 0 en, 1 pt, 2 br, 3 es, 4 fr, 5 cn. Every array keeps six
 * entries in that order, so adding or reordering a language means changing every array in the same
 * position. The Vector2 arrays hold per-language text scales for labels whose translations need a
 * different size. Embedded "\n" line breaks are set per language to fit each label.
 */
using UnityEngine;

public class clLocStrings : MonoBehaviour
{
#region PublicVariables
	/// <summary>
	/// The order here defines the column order of every table below. The pt and br columns differ
	/// in the form of address used, for example "TOCA" against "TOQUE".
	/// </summary>
	public static string[] cLST_COUNTRY 					= {"en", "pt", "br", "es", "fr", "cn"};
	
	/// <summary>
	/// Opening and closing rich-text colour tags for wrapping a piece of text. They are private, so
	/// they can be used only inside this class.
	/// </summary>
	private static string HEX_COLOR_PURPLE					= "<color=#993366>";
	private static string HEX_COLOR_END						= "</color>";
	
	/// <summary>
	/// Each entry is one language in cLST_COUNTRY order. A short array would throw when indexed
	/// with a later language.
	/// </summary>
	public static string[] cLST_TUTORIAL_TAP_TO_PLAY		= {"TAP TO PLAY",										"TOCA PARA JOGAR",						"TOQUE PARA JOGAR",						"TOQUE PARA JUGAR",						"TOUCHER POUR JOUER",								"点击开始"};
	public static string[] cLST_TUTORIAL_GOT_IT				= {"Got it!",											"OK!",									"OK!",									"OK!",									"OK !",												"噢了！"};
	/// <summary>
	/// These tutorial entries are separate pieces of one sentence. The pieces of a single language
	/// column must stay consistent with each other.
	/// </summary>
	public static string[] cLST_TUTORIAL_TOUCH_AND			= {"Touch and",											"Toca e",								"Toque e",								"Toque y",								"Toucher et",										"触摸并"};
	public static string[] cLST_TUTORIAL_HOLD				= {"HOLD",												"DEIXA FICAR O DEDO",					"DEIXE FICAR O DEDO",					"MANTENGA PRESIONADO",					"MAINTENIR",										"保持"};
	/// <summary>
	/// The Chinese entry is empty because the following STOP entry already includes the linking
	/// word. The pieces still read correctly in order.
	/// </summary>
	public static string[] cLST_TUTORIAL_TO					= {"to",												"para",									"pa",									"para",									"pour",												""};
	public static string[] cLST_TUTORIAL_STOP				= {"STOP",												"PARAR",								"PARAR",								"PARAR",								"S'ARRÊTER",										"以停止"};
	/// <summary>
	/// French is split over three lines, while the other languages use two.
	/// </summary>
	public static string[] cLST_TUTORIAL_TOUCH_STEER_LEFT	= {"TOUCH TO\nSTEER LEFT",								"TOCA PARA\nVIRAR",						"TOQUE PARA\nVIRAR",					"TOCAR PARA\nVOLVER",					"TOUCHER POUR\nTOURNER\nÀ GAUCHE",					"触摸左转"};
	public static string[] cLST_SUB_SHOP_BTN_NO_ADS			= {"no\nads",											"sem\nads",								"sem\nads",								"sin\nads",								"pas\npubs",										"去除\n广告"};
		
	/// <summary>
	/// A scale per language for the no-ads label. French uses 0.045 where the others use 0.05.
	/// </summary>
	public static Vector2[] cLST_SUB_SHOP_NO_ADS_TEXT_SCALE	= {new Vector2(0.05f,0.05f),							new Vector2(0.05f,0.05f),				new Vector2(0.05f,0.05f),				new Vector2(0.05f,0.05f),				new Vector2(0.045f,0.045f),							new Vector2(0.05f,0.05f)};

	public static string[] cLST_SUB_GAME_OVER_TITLE			= {"GAME OVER",											"GAME OVER",							"GAME OVER",							"GAME OVER",							"GAME OVER",										"游戏结束"};
	public static string[] cLST_SUB_GAME_OVER_FREE			= {"free",												"grátis",								"grátis",								"gratis",								"gratuit",											"免费"};
	/// <summary>
	/// Translations of the same label differ in length, so some of them have matching scale tables
	/// below.
	/// </summary>
	public static string[] cLST_SUB_GAME_OVER_DESC_SCORE	= {"score",												"pontuação",							"pontuação",							"puntos",								"score",											"分数"};
	public static string[] cLST_SUB_GAME_OVER_DESC_BEST		= {"best",												"o teu melhor",							"o seu melhor",							"mejor",								"meilleur",											"最佳战绩"};
	public static string[] cLST_SUB_GAME_OVER_DESC_SHARE	= {"SHARE",												"PARTILHAR",							"PARTILHAR",							"COMPARTIR",							"PARTAGER",											"分享"};
	
	/// <summary>
	/// English and Chinese use 0.1, and the other languages use the smaller 0.075 for their longer
	/// words.
	/// </summary>
	public static Vector2[] cLST_SUB_GAME_OVER_DESC_SHARE_SCALE = {new Vector2(0.1f,0.1f),							new Vector2(0.075f,0.075f),				new Vector2(0.075f,0.075f),				new Vector2(0.075f,0.075f),				new Vector2(0.075f,0.075f),							new Vector2(0.1f,0.1f)};

	public static string[] cLST_SUB_GAME_OVER_DESC_NEW_BEST	= {"NEW BEST",											"NOVO RECORDE",							"NOVO MELHOR",							"NUEVO RECORDE",						"NOUVEAU\nMEILLEUR",								"新的纪录"};
	
	/// <summary>
	/// The pt, br and es entries scale X (0.043) less than Y (0.06), so the long text narrows
	/// without getting shorter. French uses a uniform 0.043 and also breaks onto two lines.
	/// </summary>
	public static Vector2[] cLST_SUB_GAME_OVER_DESC_NEW_BEST_SCALE = {new Vector2(0.06666666f,0.06666666f),		new Vector2(0.043f,0.06f),				new Vector2(0.043f,0.06f),				new Vector2(0.043f,0.06f),				new Vector2(0.043f,0.043f),							new Vector2(0.06666666f,0.06666666f)};
	
	/// <summary>
	/// The Portuguese and Spanish columns use 0.05, and the rest use 0.06.
	/// </summary>
	public static Vector2[] cLST_SUB_GAME_OVER_DESC_BEST_SCALE = {new Vector2(0.06f,0.06f),							new Vector2(0.05f,0.05f),				new Vector2(0.05f,0.05f),				new Vector2(0.05f,0.05f),				new Vector2(0.06f,0.06f),							new Vector2(0.06f,0.06f)};

	public static string[] cLST_SUB_GAME_OVER_TAP_TO_RESTART= {"TAP TO RESTART",									"TOCA PARA RECOMEÇAR",					"TOQUE PARA RECOMEÇAR",					"TOCAR PARA INICIAR",					"TOUCHER POUR\nRECOMMENCER",							"点击重玩"};
	
	public static string[] cLST_SUB_MAIN_TAP_TO_PLAY		= {"TAP TO PLAY",										"TOCA PARA JOGAR",						"TOQUE PARA JOGAR",						"TOQUE PARA JUGAR",						"TOUCHER POUR JOUER",								"点击重玩"};
	
	/// <summary>
	/// The share message is stored as three pieces. How the wording is split between pieces differs
	/// per language: the Chinese first piece already contains the hashtag, and its second piece is
	/// only the closing word.
	/// </summary>
	public static string[] cLST_SHARE_OMG_I_JUST_SCORED		= {"OMG! I scored",										"OMG! Consegui",						"OMG! Consegui",						"OMG! Yo solo",							"OMG ! J'ai fait",									"棒呆了！我刚在#GrandPrix1966上得了"};
	public static string[] cLST_SHARE_GAME					= {"in #GrandPrix1966 !",								"pontos no #GrandPrix1966 !",			"pontos no #GrandPrix1966 !",			"puntos no #GrandPrix1966 !",			"points à #GrandPrix1966 !",							"分！"};
	public static string[] cLST_SHARE_CAN_YOU_BEAT_MY_SCORE	= {"Can you beat my score?",							"Consegues bater o meu recorde?",		"Você consegue fazer mais pontos?",		"Puede vencer a mi puntuación?",		"Peux-tu me battre ?",								"你能打破我的纪录吗？"};
	
	/// <summary>
	/// This array keeps six identical entries so that every table can be indexed the same way.
	/// </summary>
	public static string[] cLST_POPUP_BTN_OK						= {"OK", "OK", "OK", "OK", "OK", "OK"};
	public static string[] cLST_POPUP_TITLE_PLEASE_WAIT				= {"please wait", "espera por favor", "espere por favor", "esperar por favor", "patientez", "请稍候"};
	public static string[] cLST_POPUP_MSG_CONNECTING_TO_THE_STORE	= {"connecting to\nthe store...", "ligando-se\nà loja...", "ligando-se \nà loja...", "conexión al\nalmacén...", "connexion\nau store...", "连接至\n商店中..."};
	public static string[] cLST_POPUP_MSG_PLEASE_WAIT				= {"please wait...", "espera por favor", "espere por favor", "esperar por favor", "patientez", "请稍候"};
	public static string[] cLST_POPUP_TITLE_CONGRATULATIONS			= {"Congratulations!", "Parabéns", "Parabéns", "¡Bravo!", "Félicitation !", "祝贺！"};
	public static string[] cLST_POPUP_MSG_YOU_EARNED				= {"you got", "recebeste", "recebeu", "tu tienes", "vous avez gagné", "你得到"};
	public static string[] cLST_POPUP_MSG_NEW_CUBE_UNLOCKED			= {"New Cube Unlocked!", "Novo Cubo\nDesbloqueado!", "Novo Cubo\nDesbloqueado!", "Nuevo Cubo\nDesbloqueado!", "Nouveau Cube\nDébloqué !","新的方块已解锁！"};
	public static string[] cLST_POPUP_MSG_FAILED_TO_SHARE			= {"Failed to Share!", "Partilha falhada!", "Partilha falhada!", "Compartir falló", "Echec du partage !", "分享失败！"};
	public static string[] cLST_POPUP_MSG_SCORE_SHARED				= {"Score shared!", "Pontuação partilhada!", "Pontuação partilhada!", "Resultados compartidos", "Score partagé !", "分数已分享！"};
	public static string[] cLST_POPUP_MSG_FREE_ORBS					= {"Free orbs", "Esferas grátis", "Esferas grátis", "Orbes gratis", "Orbes gratuits", "免费球球"};
	public static string[] cLST_POPUP_TITLE_OOPS					= {"oops!", "oops!", "oops!", "oops", "oops!", "oops!"};
	public static string[] cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER	= {"please try\nagain later...", "por favor\ntenta mais\ntarde...", "por favor\ntente mais\ntarde...", "por favor\nintentarlo más tarde...", "merci de\nréessayer\nplus tard...", "一会儿再\n试试吧..."};
	public static string[] cLST_POPUP_TITLE_ERROR					= {"error", "erro", "erro", "erro", "erreur", "错误"};
	public static string[] cLST_POPUP_MSG_TRANSACTION_FAILED		= {"transaction\nfailed!", "a compra falhou!", "a compra falhou!", "falló la compra", "transaction\néchouée !", "交易失败！"};
	/// <summary>
	/// All six entries are the same English text.
	/// </summary>
	public static string[] cLST_POPUP_MSG_NO_INTERNET				= {"no internet?", "no internet?", "no internet?", "no internet?", "no internet?", "no internet?"};
	public static string[] cLST_POPUP_TITLE_ALERT					= {"alert", "alerta", "alerta", "alerta", "alerte", "警告"};
	public static string[] cLST_POPUP_MSG_TRANSACTIONS_HAVE_BEEN_RESTORED = {"transactions \nrestored!", "as compras foram\nrecuperadas!", "as compras foram\nrecuperadas!", "compra restaurado", "transaction\nrestaurée !", "交易已恢复"};
	
	/// <summary>
	/// As with every table, entry 5 is the Chinese text.
	/// </summary>
	public static string[] cLST_TXT_GO								= {"GO!", "COMEÇA!", "VAI!", "VA!", "PARTEZ !", "冲吧！"};
#endregion
#region PrivateVariables
#endregion
#region PrivateMethods
#endregion
}
