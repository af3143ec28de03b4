/*
 * Backs a notification subscription overview: a full list and a paged result of subscriptions,
 * table setup, a message and a back-button value. The list and table setup start non-null; the
 * paged result and message start null.
 */
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.NotificationModels;
using EaInfoportT3.Models.Paging;
using System.Collections.Generic;

namespace EaInfoportT3.Models.NotificationModels
{
    public class NotificationOverviewMV
    {
        public IList<NotificationSubscribe> SubcribesList { get; set; } = new List<NotificationSubscribe>();

        public PagedResult<NotificationSubscribe> DataSubcribes { get; set; }

        public CshtmlTableSetup TableSetupData { get; set; } = new CshtmlTableSetup();

        public CshtmlMessages Message { get; set; }

        public int BackButton { get; set; }
    }
}
