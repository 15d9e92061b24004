using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Plays the dialogues.
    /// </summary>
    public class CCDialogsManager : Singleton<CCDialogsManager>
    {
        public void LoadGenericDialogAsset()
        {
        }

        public void StartGenericStory(string storyID)
        {
        }
    }
}
