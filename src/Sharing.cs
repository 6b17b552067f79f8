using System.Collections;
using System.IO;
using UnityEngine;

public static class Sharing 
{   
    #region ImageSharing
    
    /// <summary>
    /// This method will share the given image or if no image is given it will share the screenshot
    /// it takes a completion handler parameter which if not null will be called upon sharing completion
    /// no matter it was successful or not
    ///
    /// chooserText is the text which is shown in title of the chooser dialog
    /// Typical values are Share this photo or Share image using
    /// </summary>
    /// <param name="tex">Tex.</param>
    /// <param name="chooserText">Chooser text.</param>
    public static void ShareImage( Texture2D tex = null, string chooserText = "" ) 
    {
        string filepath = string.Empty;
        // With no texture, the screenshot is captured at end of frame and shared from the
        // callback.
        if (tex == null) 
        {
            MonoBehaviour mb = SharingPluginManager.Instance;
			mb.StartCoroutine( takeScreenShot( "screenshot.png", ( path ) => {
                SharingPluginManager.ShareImageWithNativeShareIntent( path, chooserText );
            } ) );
        }
        else 
		{
			filepath = SaveImageOnPath( tex, "screenshot.png" );
			SharingPluginManager.ShareImageWithNativeShareIntent( filepath, chooserText );
       }
    }

	/// <summary>Saves the image we are going to share</summary>
	private static string SaveImageOnPath( Texture2D tex, string filename )
	{
		// save it to file so we can send it or inspect it
		string savePath = Path.Combine( Application.persistentDataPath, filename );
		// Each share overwrites the same screenshot.png in persistent data.
		File.WriteAllBytes( savePath, tex.EncodeToPNG() );

		return savePath;
	}

    #endregion

    /// <summary>
    /// This method sends the text with the image specified in the path
    /// if you want to attach text only leave the path empty
    ///
    /// chooserText is the text which is shown in title of the chooser dialog
    /// Typical values are Share this photo or Share image using Doodle Jump
    /// </summary>
    /// <param name="text">Text.</param>
    /// <param name="subject">Subject.</param>
    /// <param name="tex">Tex.</param>
    /// <param name="chooserText">Chooser text.</param>
    public static void ShareTextWithImage( string text, string subject = "", Texture2D tex = null, string chooserText = "" ) 
    {
		string screenshotPath = null;
		if (tex != null) 
		{
			screenshotPath = SaveImageOnPath( tex, "screenshot.png" );
        }
		
		// A null path shares text only.
		SharingPluginManager.ShareWithNativeShareIntent( text, subject, chooserText, screenshotPath );
    }

    #region Rate App


    public static void RateApp( string id = "" )
    {       
		// The id argument is not used; the review page opened is chosen by the plugin.
		EtceteraAndroid.openReviewPageInPlayStore( false );
    }

	// Take screenshot
	public static IEnumerator takeScreenShot( string filename, System.Action<string> completionHandler )
	{
		yield return SharingPluginManager.Instance.StartCoroutine( getScreenShotTexture( ( tex ) => {
			string savePath = Path.Combine( Application.persistentDataPath, filename );
			
			// save it to file so we can send it or inspect it
			File.WriteAllBytes( savePath, tex.EncodeToPNG() );
			Object.Destroy( tex );
			
			if( completionHandler != null ) 
				completionHandler( savePath );
			
		} ) );
	}

	// Texture of screenshot taken.
	public static IEnumerator getScreenShotTexture( System.Action<Texture2D> completionHandler )
	{
		// Reading pixels before the frame finishes rendering would capture an incomplete image.
		yield return new WaitForEndOfFrame();
		
		// create a texture to store image, has to be same format as the render texture in the camera (which as created by unity)
		Texture2D tex = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
		// Captures the full screen into an RGB24 texture without alpha or mipmaps.
		tex.ReadPixels( new Rect( 0, 0, Screen.width, Screen.height ), 0, 0 );
		tex.Apply();

		completionHandler( tex );
	}

    #endregion
}
