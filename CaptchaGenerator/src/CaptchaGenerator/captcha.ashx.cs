/*
 * Serves a CAPTCHA as a JPEG and stores its expected answer in session state. The text comes from
 * the decrypted "challenge" query value when that yields any; otherwise EVBENIAAntiBot generates
 * and draws random text. The answer is saved under a session key built from the optional "prefix"
 * value, and only then is the drawn bitmap written to the response.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web.Security;

namespace CaptchaGenerator
{
    public  class captcha : IHttpHandler, IRequiresSessionState
    {
    
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "image/jpeg";
            string prefix = context.Request.QueryString["prefix"];

            EVBENIAAntiBot ABAntiBot = new EVBENIAAntiBot();
            string abText = string.Empty;
            string abChallengeKey = context.Request.QueryString["challenge"];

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
                // No prefix, or any prefix other than "disc" (compared after ToLower), gives five
                // digits; "disc" gives seven mixed letters and digits.
                if (prefix == null || prefix.ToLower() != "disc")
                    abText = ABAntiBot.DrawNumbers(5);
                else
                    abText = ABAntiBot.GenerateText(7);
            }

            // Example: prefix "login" gives the key "login_CAPTCHA"; a missing or empty prefix
            // gives plain "CAPTCHA".
            string key = EVBENIAAntiBot.SESSION_CAPTCHA;
            if (!String.IsNullOrEmpty(prefix))
                key = prefix + "_" + key;

            if (HttpContext.Current.Session[key] == null)
                HttpContext.Current.Session.Add(key, abText);
            else
                HttpContext.Current.Session[key] = abText;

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
