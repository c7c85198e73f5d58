/*
 * Result types for the roulette page. Each extends DefaultResult with point totals and flags for
 * the daily and ticket-view roulettes.
 */
using Project.Share;

namespace Project.App.Mobile.Pages.Roulette
{
    public class ResultGetRouletteInitData : DefaultResult
    {
        public int MemberPoint { get; set; }
        public int RoulettePoint { get; set; }
        public string LastRouletteLogMessage { get; set; }
        public bool HasDailyRoulette { get; set; }
        public bool HasTicketViewRoulette { get; set; }
    }

    /// <summary>
    /// Carries a Point value next to MemberPoint, in place of the init result's RoulettePoint and
    /// last log message.
    /// </summary>
    public class ResultGetRoulettePoint : DefaultResult
    {
        public int Point { get; set; }
        public int MemberPoint { get; set; }


        public bool HasDailyRoulette { get; set; }

        public bool HasTicketViewRoulette { get; set; }
    }
}
