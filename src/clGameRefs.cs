/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clGameRefs
 * 
 *	Description:	References to game objects
 * 
---------------------------------------------------------------------------------------*/
public class clGameRefs	
{
    /// <summary>
    /// Static registry read across the game. Some entries are wrapped in clGenericHolder, whose
    /// pScript and pObject the code uses; the others are plain component references.
    /// </summary>
    public static clGenericHolder<clMainCamera>     pMainCamera;            
    public static clGenericHolder<clMenuCamera>     pMenuCamera;
    public static clGenericHolder<clMenuManager>    pMenuManager;

    public static clLoader                          pLoader;
    public static clSoundManager                    pSoundManager;          
    public static clProfileManager                  pProfileManager;
    public static clIAPManager                      pIAPManager;
    public static clAdManager                       pAdManager;   
    public static clNewsManager                     pNewsManager;

    public static clPlayfield                       pPlayfield;
    /// <summary>
    /// Set by clGameManager.Start.
    /// </summary>
    public static clGameManager                     pGameManager;

    public static clAssetManager                    pAssetManager;
    public static clPatternManager                  pPatternManager;
    /// <summary>
    /// pEngine and pHUD are replaced each round by clGameManager and set to null by
    /// mHoldersDestroy, so they can be null between rounds.
    /// </summary>
    public static clGenericHolder<clEngine>         pEngine;
    public static clGenericHolder<clSceneManager>   pSceneManager;
    public static clGenericHolder<clPlayer>         pPlayer;
    public static clGenericHolder<clHUD>            pHUD;

}
