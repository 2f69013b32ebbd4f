/*
 * Reads and updates release-notes settings; the update takes a separate update type rather than
 * the full settings type.
 */
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.GenericSettings.ReleaseNotes;
namespace SeldaFen.SystemConfiguration.Clients.GenericSettings.LastReleaseNoteDisplayed
{
    public interface ILastReleaseNoteDisplayedClient
    {
        Task<ReleaseNotesSettings> GetReleaseNotes();
        Task UpdateReleaseNotes(ReleaseNotesSettingsUpdate releaseNotesSettingsUpdate);
    }
}
