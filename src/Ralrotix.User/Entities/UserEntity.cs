/*
 * Holds one user's account fields and, for a saved user, loads two derived views on first read.
 * Permission joins the descriptions of the user's tags whose category is described as '身份标识',
 * using one TagService shared by all instances. UserDetail fills a dictionary from UserInfoCache,
 * keyed by each info key's string form. Both loads are skipped while UserID is 0, and each keeps
 * its result in a private field so later reads reuse it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ralrotix.Tag.Entities;
using Ralrotix.Tag.Services;
using Ralrotix.User.Caches;
using Ralrotix.Utility;

namespace Ralrotix.User.Entities
{
    /// <summary>
    /// 表实体类
    /// </summary>
    [Serializable()]
    public class UserEntity
    {
        /// <summary>
        /// 用户编号
        /// </summary>	
        [Display(Name="用户编号")]
        public int UserID { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>	
        
        [Display(Name = "邮箱")]
        public string Email { get; set; }

        /// <summary>
        /// 密码
        /// </summary>	
        
        [Display(Name = "密码")]
        public string Password { get; set; }

        /// <summary>
        /// 记住我的登陆状态
        /// </summary>	
        [Display(Name = "记住我的登陆状态")]
        public bool createPersistentCookie { set; get; }
        /// <summary>
        /// 当前密码
        /// </summary>	
        [Display(Name = "当前密码")]
        public string OldPassword { get; set; }

        /// <summary>
        /// 确认密码
        /// </summary>	
        [Display(Name = "确认密码")]
        public string PasswordConfirm { get; set; }

        /// <summary>
        /// 密码问题
        /// </summary>	
        [Display(Name = "密码问题")]
        public string PasswordQuestion { get; set; }

        /// <summary>
        /// 密码答案
        /// </summary>	
        [Display(Name = "密码答案")]
        public string PasswordAnswer { get; set; }

        /// <summary>
        /// 真实姓名
        /// </summary>	
        
        [Display(Name = "真实姓名")]
        public string RealName { get; set; }

        /// <summary>
        /// 是否锁定
        /// </summary>	
        [Display(Name = "是否锁定")]
        public bool isLock { get; set; }

        /// <summary>
        /// 验证通过
        /// </summary>	
        [Display(Name = "验证通过")]
        public bool isVerify { get; set; }

        /// <summary>
        /// 注册时间
        /// </summary>	
        [Display(Name = "注册时间")]
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// 最后登录时间
        /// </summary>	
        [Display(Name = "最后登录时间")]
        public DateTime LastLoginTime { get; set; }

        /// <summary>
        /// 最后活动时间
        /// </summary>	
        [Display(Name = "最后活动时间")]
        public DateTime LastActivityTime { get; set; }       
        #region 属性
       

        /// <summary>
        /// 身份标识
        /// </summary>	
        [Display(Name = "身份标识")]
        public string Permission 
        {
            get
            {
                // Runs the lookup only when nothing is cached yet and the user has an id; if the
                // user has no matching tags the field stays empty and the query runs again on
                // every read.
                if (string.IsNullOrEmpty(permission) && UserID != 0)
                {
                    // The subquery limits tags to those linked to this UserID in user_usertags,
                    // and the category test keeps only those whose category description is '身份标识'.
                    IList<Ralrotix.Tag.Entities.TagEntity> list = tagService.GetList(string.Format( "t.TagID IN (SELECT TagID FROM user_usertags WHERE UserID = {0}) AND c.Description = '身份标识'" ,UserID));
                    foreach (Ralrotix.Tag.Entities.TagEntity entity in list)
                    {
                        // Each description gets a trailing comma; for tags 'a' and 'b' this builds
                        // 'a,b,'.
                        permission += entity.Description + ",";
                    }
                    if (permission.Length > 0)
                    {
                        // Drops the final comma, so 'a,b,' becomes 'a,b'; the length check leaves
                        // an empty result untouched.
                        permission = permission.Remove(permission.Length - 1);
                    }
                }
                return permission;
            }
        }
        /// <summary>
        /// Starts empty so the first read of Permission triggers the lookup.
        /// </summary>
        private string permission = string.Empty;

        
        private UserInfoCache userInfoCache = new UserInfoCache();        
        private SerializableDictionary<string, string> userDetail = new SerializableDictionary<string, string>();
        public SerializableDictionary<string, string> UserDetail
        {
            get
            {
                // Loads only when the dictionary is empty and the user has an id, so assigning a
                // non-empty dictionary through the setter prevents the cache lookup.
                if (userDetail.Count == 0 && UserID != 0)
                {
                    foreach (UserInfoEntity item in userInfoCache.GetUserInfo(UserID))
                    {
                        // The enum key is stored by its ToString form, which is the member name
                        // for a defined value, so lookups must use that name rather than the
                        // number.
                        userDetail.Add(item.UserInfoKey.ToString(),item.UserInfoValue);
                    }
                }
                return userDetail;
            }
            set
            {
                userDetail = value;
            }
        }
        #endregion
        //通过自己的Model调用服务层的GetList方法获取对应的TagEntity对象的IList集合的属性
        private static TagService tagService = new TagService();  
    }
}
