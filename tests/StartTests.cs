/*
 * Boots the client through the engine host and checks where the start sequence ends up: with the
 * test server running it reaches the login window and top bar, and without it the version check
 * stops on a retry question.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheLoginWindowWithTheServerList()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer())
            {
                Host.Boot();
                // The assertion fails if RunUntil reports false before both the login controller
                // exists and the top bar scene is loaded.
                Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<LoginPageController>() != null
                    && SceneManager.GetSceneByName("TopBarWindow").isLoaded, 20));
                // One more frame before reading the controller's fields, as TestWorld.Login also
                // does.
                EngineHost.Frame();
                var login = Object.FindObjectOfType<LoginPageController>();
                var settings = TestWorld.ServerSettings();
                // The expected name comes from the same settings.json that StartServer loads when
                // given no settings.
                Assert.Contains(login.ServerDropDown.options, o => o.text.Contains(settings.ServerName));
                Assert.False(string.IsNullOrEmpty(login.NameText.text));
                Assert.False(SceneManager.GetSceneByName("FirstLoadingWindow").isLoaded);
            }
        }

        [Fact]
        public void WithoutTheServerTheVersionCheckOffersARetry()
        {
            TestWorld.Reset();
            // No server is started, so the version check has nothing to reach.
            Host.Boot();
            var modal = ModalPanel.Instance();
            var retry = SmartLocalization.LanguageManager.Instance.GetTextValue("ModelChoiceTitle2");
            Assert.True(EngineHost.RunUntil(() => modal.question.text == retry, 40));
            Assert.Null(Object.FindObjectOfType<LoginPageController>());
            // Retrying with the server up goes on to the login window.
            using (TestWorld.StartServer())
            {
                // The second modal button retries, and this time the server started just above
                // answers.
                modal.button2.onClick.Invoke();
                Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<LoginPageController>() != null, 20));
            }
        }
    }
}
