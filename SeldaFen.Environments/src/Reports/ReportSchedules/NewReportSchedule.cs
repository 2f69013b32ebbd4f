/*
 * Creation input: the inherited update fields plus a required report frequency.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Environments.Reports.ReportSchedules
{
    public class NewReportSchedule : ReportScheduleUpdate
    {
        [Required]
        public ScheduleFrequencies Frequency { get; set; }
    }
}
