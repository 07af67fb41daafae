/*
 * Serves a CAPTCHA JPEG in the same way as the session-backed captcha handler, but it keeps no
 * session state and stores no answer. The challenge is read from a query key prefixed with the
 * "prefix" value, and its decrypted text is drawn when there is any; otherwise EVBENIAAntiBot
 * draws new random text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CaptchaGenerator
{
    public class captcha2 : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "image/jpeg";
            string prefix = context.Request.QueryString["prefix"];

            EVBENIAAntiBot ABAntiBot = new EVBENIAAntiBot();
            string abText = string.Empty;
            // A null prefix concatenates as an empty string, so the key is plain "challenge";
            // prefix "disc" reads "discchallenge".
            string abChallengeKey = context.Request.QueryString[prefix + "challenge"];

            string sTempText = string.Empty;
            //if challenge parameter is specified, draw the text
            if (!string.IsNullOrEmpty(abChallengeKey))
                sTempText = ABAntiBot.Decrypt(abChallengeKey);

            if (!string.IsNullOrEmpty(sTempText))
            {
                abText = sTempText;
                ABAntiBot.DrawText(sTempText);
            }
            else
            {
                // Unlike the session-backed handler, "disc" gets five characters here, not seven.
                if (prefix == null || prefix.ToLower() != "disc")
                    abText = ABAntiBot.DrawNumbers(5);
                else
                    abText = ABAntiBot.GenerateText(5);
            }

            // Result is disposed here after saving, so the same EVBENIAAntiBot instance must not
            // be asked for its image again.
            using (Bitmap b = ABAntiBot.Result)
            {
                b.Save(context.Response.OutputStream, ImageFormat.Jpeg);
            }


        }

        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
    }

}
