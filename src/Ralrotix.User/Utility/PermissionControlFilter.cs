/*
 * An MVC authorization attribute that lets an action run only for a signed-in user whose stored
 * permission list shares an entry with PermissionInfo. OnAuthorization first turns away anonymous
 * requests. It then calls AuthorizeCore, which loads the user by identity name through a static
 * UserService and compares the two comma-separated lists. Either failure puts a message in the
 * controller's TempData and sets an HttpUnauthorizedResult.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Ralrotix.User.Services;

namespace Ralrotix.User.Utility
{
    /// <summary>
    /// 权限控制过滤器
    /// </summary>
    public class PermissionControlFilter : AuthorizeAttribute
    {
        #region 字段

        /// <summary>
        /// A comma-separated list of permission names, set by the constructor; holding any one of
        /// them grants access.
        /// </summary>
        public string PermissionInfo { get; set; }

        #endregion

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="permissionInfo"></param>
        public PermissionControlFilter(string permissionInfo)
        {
            PermissionInfo = permissionInfo;
        }

        /// <summary>
        /// 权限验证
        /// </summary>
        /// <param name="filterContext">控制器操作上下文</param>
        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            if (filterContext == null)
            {
                throw new ArgumentNullException("filterContext");
            }
            if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
            {
                filterContext.Controller.TempData["ErrorMessage"] = "请您先登陆！";
                filterContext.Result = new HttpUnauthorizedResult();
                // Returning here skips the permission lookup for anonymous users.
                return;
            }
            if (!AuthorizeCore(filterContext.HttpContext))//如果用户没有权限则跳转到无权限页面.
            {
                // The message shows the whole PermissionInfo string, commas included.
                filterContext.Controller.TempData["ErrorMessage"] = String.Format("该操作需要{0}权限！", PermissionInfo);
                filterContext.Result = new HttpUnauthorizedResult();
            }

        }

        /// <summary>
        /// One static instance is shared by every filter instance and every request.
        /// </summary>
        private static readonly UserService userService = new UserService();

        protected override Boolean AuthorizeCore(HttpContextBase httpContext)
        {
            var hasPermission = false;
            if (httpContext.User.Identity.IsAuthenticated)
            {
                //获取用户权限信息
                var user = userService.GetEntity(httpContext.User.Identity.Name);
                string permissions = user.Permission;
                // An empty Permission string leaves hasPermission false, which denies access.
                if (permissions.Length > 0)
                {
                    var permissionList = permissions.Split(',');
                    foreach (var permission in permissionList)
                    {
                        // Stopping at the first match matters, because a later non-matching entry
                        // would otherwise overwrite true with false.
                        if (hasPermission)
                        {
                            break;
                        }
                        // Matching is exact and nothing is trimmed. For example, with user
                        // "read,write" and PermissionInfo "admin,write", "read" misses and "write"
                        // is found at index 1, which grants access. With PermissionInfo "admin,
                        // write", " write" would not match.
                        hasPermission = Array.IndexOf(PermissionInfo.Split(','), permission) >= 0;
                    }
                }
            }
            return hasPermission;
        }
    }
}
