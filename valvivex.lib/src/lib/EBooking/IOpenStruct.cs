/*
 * Carries the settable values that IEBookingClient2.Open2 receives. Datetime is a string, so
 * nothing in the type enforces a date format.
 */
namespace valvivex.lib.EBooking
{
    public interface IOpenStruct
    {
        string Activity { get; set; }
        string AppointmentId { get; set; }
        string CalendarId { get; set; }
        string Datetime { get; set; }
        int G2CalenId { get; set; }
        bool IsWorkUnit { get; set; }
        int PacId { get; set; }
        int UserId { get; set; }
    }
}
