/*
 * Reports whether a request carries the "dnt" login cookie and, if so, loads that user's record
 * from the cookie's "userid" value.
 */
using System;
using System.Web;
using Discuz.Entity;
using Discuz.Forum;

namespace Ralrotix.User.Utility
{
    /// <summary>
    /// 检测用户是否登陆
    /// </summary>
    public static class UserHelper
    {
        /// <summary>
        /// 当前用户是否登陆
        /// </summary>
        public static bool isLogin
        {
            get
            {
                return HttpContext.Current.Request.Cookies["dnt"] != null;
            }
        }

        public static UserInfo user
        {
            get
            {
                // Callers without the cookie get a new, empty UserInfo rather than null.
                UserInfo user = new UserInfo();
                if (isLogin)
                {
                    // A missing "userid" subkey is null, which Convert.ToInt32 turns into 0.
                    int userID = Convert.ToInt32(HttpContext.Current.Request.Cookies["dnt"]["userid"]);
                    user = Users.GetUserInfo(userID);
                }
                return user;
            }
        }
    }
}
