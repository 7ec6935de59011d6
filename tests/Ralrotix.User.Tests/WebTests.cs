/*
 * Checks two web-facing parts. PermissionControlFilter is run through a hand-built MVC
 * AuthorizationContext and followed from an anonymous visitor, to a signed-in user without the
 * needed tag, to a tagged user. UserHelper is read inside a real ASP.NET application host whose
 * request carries a chosen Cookie header.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using Ralrotix.User.Entities;
using Ralrotix.User.Services;
using Ralrotix.User.Utility;
using Xunit;

namespace Ralrotix.User.Tests
{
    public class WebTests
    {
        /// <summary>
        /// Every other HttpContextBase member throws NotImplementedException, so the filter can use
        /// only User from this context.
        /// </summary>
        private class TestHttpContext : HttpContextBase
        {
            public override IPrincipal User { get; set; }
        }

        public class TestController : Controller
        {
            public ActionResult Index()
            {
                // The action body never runs, because the descriptor only needs a method to
                // reflect on.
                return null;
            }
        }

        /// <summary>
        /// 以 MVC 的方式调用过滤器，返回 (Result, TempData["ErrorMessage"])
        /// </summary>
        private static Tuple<ActionResult, object> Authorize(string email, string permissionInfo = "管理员")
        {
            // A null email gives an identity with an empty name, which GenericIdentity reports as
            // not authenticated, so the filter sees an anonymous request.
            var identity = email == null ? new GenericIdentity(string.Empty) : new GenericIdentity(email);
            var httpContext = new TestHttpContext { User = new GenericPrincipal(identity, new string[0]) };
            var controller = new TestController();
            var action = new ReflectedActionDescriptor(typeof(TestController).GetMethod("Index"), "Index", new ReflectedControllerDescriptor(typeof(TestController)));
            var context = new AuthorizationContext(new ControllerContext(httpContext, new RouteData(), controller), action);
            new PermissionControlFilter(permissionInfo).OnAuthorization(context);
            // The filter reports a refusal through context.Result and a message in the
            // controller's TempData, and a null Result means access was granted.
            return Tuple.Create(context.Result, controller.TempData["ErrorMessage"]);
        }

        [Fact]
        public void PermissionFilter_Anonymous_NoIdentity_OtherIdentity_And_Identity()
        {
            var anonymous = Authorize(null);
            Assert.IsType<HttpUnauthorizedResult>(anonymous.Item1);
            Assert.Equal("请您先登陆！", anonymous.Item2);

            var user = TestData.NewUser();
            var refused = Authorize(user.Email);
            Assert.IsType<HttpUnauthorizedResult>(refused.Item1);
            Assert.Equal("该操作需要管理员权限！", refused.Item2);

            new TagService().Insert(new TagEntity { UserID = user.UserID, TagID = 1, CreatedTime = DateTime.Now });
            // Once tag 1 is added the same email passes, but a permission the user lacks, 超级管理员,
            // is still refused.
            Assert.Null(Authorize(user.Email).Item1);
            Assert.IsType<HttpUnauthorizedResult>(Authorize(user.Email, "超级管理员").Item1);
        }

        /// <summary>
        /// 带指定 Cookie 请求头的请求
        /// </summary>
        private class CookieWorkerRequest : SimpleWorkerRequest
        {
            private readonly string cookie;

            public CookieWorkerRequest(string cookie) : base("default.aspx", "", new StringWriter())
            {
                this.cookie = cookie;
            }

            /// <summary>
            /// HeaderCookie is the HttpWorkerRequest index of the Cookie header, so the given
            /// string becomes the request's cookies.
            /// </summary>
            public override string GetKnownRequestHeader(int index)
            {
                return index == HeaderCookie ? cookie : base.GetKnownRequestHeader(index);
            }
        }

        /// <summary>
        /// 在 ASP.NET 宿主中读取 UserHelper
        /// </summary>
        public class Host : MarshalByRefObject
        {
            public string Read(string cookie)
            {
                // Setting HttpContext.Current lets UserHelper's static members read this request's
                // cookie inside the hosted AppDomain.
                HttpContext.Current = new HttpContext(new CookieWorkerRequest(cookie));
                // Login state and Uid are joined into one string, so the result comes back across
                // the AppDomain boundary as a plain value.
                return UserHelper.isLogin + ":" + UserHelper.user.Uid;
            }
        }

        [Fact]
        public void ForumLogin_IsReadFromTheDntCookie()
        {
            // CreateApplicationHost loads Host from the new application's bin folder, so every DLL
            // of the test run is copied there first.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(dir, "bin", Path.GetFileName(file)));
            }
            // The returned proxy runs Read inside the hosted AppDomain, which is why Host derives
            // from MarshalByRefObject.
            var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", dir);

            // A dnt cookie holding userid=7 reads as logged in with Uid 7, and no cookie reads as
            // not logged in with Uid 0.
            Assert.Equal("True:7", host.Read("dnt=userid=7"));
            Assert.Equal("False:0", host.Read(null));
        }
    }
}
