/*
 * Detects changes to subscribed diagrams and e-mails each affected user one summary, as the shared
 * base for interval-specific notifiers. A run goes through NotifyAsync, which checks the options,
 * takes a per-interval lock and calls four steps in order: load the subscriptions for the
 * interval, compare each subscribed diagram's current hash with the stored one, build and send one
 * HTML e-mail per user, and save the new hashes. The list of (NotificationHash, new hash) pairs
 * from the comparison is what links the last three steps, and a null new hash in it marks a
 * deleted diagram. Static fields hold the lock table and the start and finish times of the latest
 * run, shared by all instances.
 */
using Calvovia.AspNetCore.NotificationModels;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.NotificationModels;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Hash;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using MimeKit;
using MimeKit.Utils;

namespace EaInfoportT3.Services.Notification;

/// <summary>
///     Base class for all kinds of notification sevices (Day, Hour, Week)
/// </summary>
public abstract class NotificationService
{
    private readonly ILogger<NotificationService> _logger;

    /// <summary>
    /// Receives its collaborators as constructor arguments and reads the options value once, so
    /// later option changes are not seen by this instance.
    /// </summary>
    protected NotificationService(
        IEmailSender emailSender,
        IServer server,
        INotificationStore notificationStore,
        StableHashGenerator stableHashGenerator,
        IOptions<NotificationServiceOptions> notificationServiceOptions,
        TreeManager treeManager,
        ILogger<NotificationService> logger
    )
    {
        EmailSender = emailSender;
        Server = server;
        NotificationStore = notificationStore;
        // Base for the links placed in e-mails: a non-empty RedirectAddress is used, otherwise the
        // first address the server reports it is listening on.
        ServerAddress = !string.IsNullOrEmpty(notificationServiceOptions.Value.RedirectAddress) ? notificationServiceOptions.Value.RedirectAddress : server.Features.Get<IServerAddressesFeature>().Addresses.FirstOrDefault();
        StableHashGenerator = stableHashGenerator;
        NotificationServiceOptions = notificationServiceOptions.Value;
        TreeManager = treeManager;
        _logger = logger;
    }

    /// <summary>
    ///     Data access to sending email
    /// </summary>
    private IEmailSender EmailSender { get; set; }

    /// <summary>
    ///     Kestrel server (for identification of the IP address)
    /// </summary>
    private IServer Server { get; set; }

    /// <summary>
    ///     Notification subscriptions access
    /// </summary>
    private INotificationStore NotificationStore { get; set; }

    /// <summary>
    ///     IP Address
    /// </summary>
    private string ServerAddress { get; set; }

    /// <summary>
    ///     Generator of stable diagram hashes and diagram thumbnails
    /// </summary>
    private StableHashGenerator StableHashGenerator { get; set; }

    /// <summary>
    ///     Configuration of notifications email included logo and terms of service
    /// </summary>
    protected NotificationServiceOptions NotificationServiceOptions { get; set; }

    /// <summary>
    ///     Operations for repository trees and models
    /// </summary>
    private TreeManager TreeManager { get; set; }

    /// <summary>
    ///     Method for getting all Subscribes by interval. (The interval is determined by the called task)
    /// </summary>
    public async Task<IList<NotificationSubscribe>> GetNotificationSubscribesByInterval(
        NotificationInterval notificationInterval)
    {
        // Pass-through to the store, which applies the interval filter.
        var subscribes = await NotificationStore.GetNotificationSubscribesByInterval(notificationInterval);
        return subscribes;
    }

    /// <summary>
    ///     Method for getting all subscribes. Each subscribe Computing the hash we create from the XML.Model from the version
    ///     saved in the database. Compare it with the old version if it is not the same, then we have recognized the
    ///     difference and add it to the list for the email sender.
    /// </summary>
    public async Task<IList<(NotificationHash, string hash)>> ComparingAllSubscriptionsByRepoIfHashIsChangedAddingToListAsync(
        IList<NotificationSubscribe> notificationSubscribes)
    {
        // Grouping by repository means each diagram GUID is hashed once per repository even when
        // many users subscribe to it; the same GUID in two repositories is handled as two separate
        // diagrams.
        var subscribeByRepoId = notificationSubscribes
            .GroupBy(n => n.RepositoryId)
            .Select(n => new KeyValues<int, List<NotificationSubscribe>>(n.Key, n.ToList()))
            .ToList();

        _logger.LogInformation(
            "Comparing subscriptions by repository started. subscriptionsCount {subscriptionsCount}, repositoriesCount {repositoriesCount}",
            notificationSubscribes.Count,
            subscribeByRepoId.Count);

        // Collects only diagrams whose stored hash differs from the current one; diagrams seen for
        // the first time get a baseline hash and are not reported.
        var notifies = new List<(NotificationHash, string)>();
        var processedRepositories = 0;
        var processedGuids = 0;
        var newHashesSaved = 0;
        var changedHashesDetected = 0;
        var deletedSubscriptions = 0;

        foreach (var enumerableByRepo in subscribeByRepoId)
        {
            processedRepositories++;
            var subscribes = enumerableByRepo.Values;

            _logger.LogDebug(
                "Evaluating repository subscriptions for repositoryId {repositoryId}, subscriptionsCount {subscriptionsCount}",
                enumerableByRepo.Key,
                subscribes.Count);

            // DistinctBy keeps one entry per GUID within this repository, so each (repository,
            // GUID) pair appears at most once in notifies, which the SingleOrDefault lookup in the
            // e-mail step relies on.
            var guids = subscribes
                .DistinctBy(s => s.GUID)
                .Select(s => s.GUID);

            foreach (var GUID in guids)
            {
                processedGuids++;
                _logger.LogTrace(
                    "Computing hash for repositoryId {repositoryId}, guid {guid}",
                    enumerableByRepo.Key,
                    GUID);

                // The interval comes from the first subscription of the whole repository group,
                // not from one matching this GUID, and it is used both to look up and to store the
                // hash.
                var notificationInterval = subscribes.First().NotificationInterval;
                // The current hash is computed from the diagram as stored in the database, while
                // the stored hash row is keyed by repository, GUID and interval, so each interval
                // keeps its own baseline.
                var hash = await StableHashGenerator.GetStableDiagramHashAccordingToTheDatabase(enumerableByRepo.Key, GUID);
                var notificationHash = await NotificationStore.GetNotificationHashByGUID(enumerableByRepo.Key, GUID, notificationInterval);
                // No stored hash yet: either the diagram is gone, and its subscriptions are
                // dropped, or this is the first run for it, and a baseline is saved without
                // notifying anyone.
                if (notificationHash == null)
                {
                    var node = TreeManager.GetDetail<string>(enumerableByRepo.Key, GUID, DetailProperty.None);
                    if (node == null)
                    {
                        // Only subscriptions for this GUID are removed. They stay in the caller's
                        // list, but because no notify entry is added for them, the e-mail step
                        // skips them.
                        var guidSubribes = subscribes.Where(s => s.GUID == GUID).ToList();
                        foreach (var subscribe in guidSubribes)
                        {
                            await NotificationStore.DeleteNotificationSubscribeAsync(subscribe);
                            deletedSubscriptions++;
                        }

                        _logger.LogDebug(
                            "Diagram missing in repositoryId {repositoryId}, guid {guid}; deletedSubscriptionsCount {deletedCount}",
                            enumerableByRepo.Key,
                            GUID,
                            guidSubribes.Count);
                        continue;
                    }

                    var pathList = TreeManager.PathNode(enumerableByRepo.Key, node);
                    var pathString = string.Empty;
                    // Prefixes each node name with a backslash and joins them in the order
                    // PathNode returns them, so nodes named Root and Model give \Root\Model; an
                    // empty path list gives an empty string.
                    pathList.ForEach(i => pathString += $@"\{i.Name}");

                    // The baseline is stored with the current hash, so the next run of this
                    // interval has something to compare against.
                    await NotificationStore.SaveNotificationHash(new NotificationHash
                    {
                        GUID = GUID,
                        NotificationInterval = notificationInterval,
                        RepositoryId = enumerableByRepo.Key,
                        Name = node.Name,
                        Path = pathString
                    }, hash);
                    newHashesSaved++;

                    _logger.LogTrace(
                        "Saved initial notification hash for repositoryId {repositoryId}, guid {guid}",
                        enumerableByRepo.Key,
                        GUID);
                }
                else if (hash != notificationHash.Hash)
                {
                    // Find diagram and Object name and path, for notification
                    var obj = TreeManager.GetDetail<string>(enumerableByRepo.Key, GUID, DetailProperty.None);
                    // If the diagram can no longer be found, the name and path saved earlier are
                    // kept and the change is still reported.
                    if (obj != null)
                    {
                        var pathList = TreeManager.PathNode(enumerableByRepo.Key, obj);
                        var pathString = string.Empty;
                        pathList.ForEach(i => pathString += $@"\{i.Name}");
                        notificationHash.Name = obj.Name;
                        notificationHash.Path = pathString;
                    }

                    // The stored record, possibly with refreshed name and path, is paired with the
                    // new hash; the same pair is later handed to SavingNotificationHashesAsync,
                    // and a null new hash here is reported as a deletion by the e-mail step.
                    notifies.Add((notificationHash, hash));
                    changedHashesDetected++;

                    _logger.LogDebug(
                        "Detected changed hash for repositoryId {repositoryId}, guid {guid}",
                        enumerableByRepo.Key,
                        GUID);
                }
            }
        }

        _logger.LogInformation(
            "Comparing subscriptions by repository finished. repositoriesProcessed {repositoriesProcessed}, guidsProcessed {guidsProcessed}, newHashesSaved {newHashesSaved}, changedHashesDetected {changedHashesDetected}, deletedSubscriptions {deletedSubscriptions}, notificationsToSend {notificationsToSend}",
            processedRepositories,
            processedGuids,
            newHashesSaved,
            changedHashesDetected,
            deletedSubscriptions,
            notifies.Count);

        return notifies;
    }

    /// <summary>
    ///     Method take all subscribes grouped by user sending batch mail with changes.
    /// </summary>
    public async Task CheckingAllSubscriptionsByUserIfSubscriptionIsInNotifiesSendingEmailAsync(
        IList<NotificationSubscribe> notificationSubscribes,
        IList<(NotificationHash, string hash)> notifies)
    {
        _logger.LogInformation(
            "Checking subscriptions by user for notification email sending started. subscriptionsCount {subscriptionsCount}, changedNotificationsCount {changedNotificationsCount}",
            notificationSubscribes.Count,
            notifies.Count);

        // Subscriptions are grouped by UserId so that all changes for one user go into a single
        // e-mail body.
        var subscribesByUserId = notificationSubscribes
            .GroupBy(n => n.UserId)
            .Select(n => new KeyValues<string, List<NotificationSubscribe>>(n.Key, n.ToList()))
            .ToList();

        var usersTotal = subscribesByUserId.Count;
        var usersProcessed = 0;
        var usersWithChanges = 0;
        var usersWithoutChanges = 0;
        var sendAttempts = 0;
        var sendSuccesses = 0;
        var sendFailures = 0;
        var deletedSubscriptions = 0;

        foreach (var subscribeByusers in subscribesByUserId)
        {
            // Each user has its own try block, so a failure while building or sending one e-mail
            // is logged and the loop moves on to the next user.
            try
            {
                usersProcessed++;
                // GroupBy never yields an empty group, so First is safe; this subscription
                // supplies the recipient address, the interval named in the heading and the
                // context logged on failure.
                var subscribe1 = subscribeByusers.Values.First();
                _logger.LogDebug(
                    "Starting notification evaluation for userId {userId}, email {email}, subscriptions {subscriptionsCount}",
                    subscribeByusers.Key,
                    subscribe1.User.Email,
                    subscribeByusers.Values.Count);

                // Set when at least one subscription matched a changed or deleted diagram; while
                // it stays false, the prepared greeting is discarded and no e-mail is sent.
                var hasChanged = false;
                var bodyBuilder = new BodyBuilder();
                bodyBuilder.HtmlBody += "<br />Dear EA Infoport user,";
                bodyBuilder.HtmlBody +=
                    $"<br />one or more diagrams you have subcribed have been changed. Below you can find the <b>{TextByNotificationInterval(subscribe1.NotificationInterval)}</b>:";
                bodyBuilder.HtmlBody += "<hr>";
                foreach (var subscribe in subscribeByusers.Values)
                {
                    _logger.LogTrace(
                        "Evaluating notification subscription for userId {userId}, repositoryId {repositoryId}, guid {guid}",
                        subscribeByusers.Key,
                        subscribe.RepositoryId,
                        subscribe.GUID);

                    // SingleOrDefault would throw if notifies held two entries for the same
                    // repository and GUID; the per-repository DistinctBy in the comparison step
                    // prevents that, and any such exception would be caught by the per-user
                    // handler.
                    var notify = notifies.SingleOrDefault(g => g.Item1.RepositoryId == subscribe.RepositoryId && g.Item1.GUID == subscribe.GUID);
                    // No match yields the default tuple with both parts null, meaning this diagram
                    // did not change.
                    if (notify.Item1 == null && notify.hash == null)
                        continue;

                    var diagramThumbnail = "";
                    // A stored record without a new hash is reported as a deleted diagram and this
                    // subscription is removed. Other subscribers of the same diagram get the same
                    // line, and their own subscriptions are removed when their groups are
                    // processed.
                    if (notify.hash == null)
                    {
                        bodyBuilder.HtmlBody +=
                            $"<br />Diagram was deleted {notify.Item1.Name} for {subscribeByusers.Key}";
                        await NotificationStore.DeleteNotificationSubscribeAsync(subscribe);
                        deletedSubscriptions++;
                        hasChanged = true;
                        continue;
                    }

                    // AddQueryString URL-encodes both values, giving
                    // {ServerAddress}/Repository?guid=<GUID>&repositoryId=7 for repository 7.
                    var diagramHref = QueryHelpers.AddQueryString($@"{ServerAddress}/Repository",
                        new Dictionary<string, string>
                        {
                            { @"guid", notify.Item1.GUID }, { @"repositoryId", notify.Item1.RepositoryId.ToString() }
                        });
                    bodyBuilder.HtmlBody +=
                        $"<br />{$"Change detected on the diagram <a href='{diagramHref}'>{notify.Item1.Name}</a> for {subscribe.User.UserName}"}";
                    bodyBuilder.HtmlBody += $"<br /><i>{notify.Item1.Path}</i>";
                    bodyBuilder.HtmlBody += $"<br />";
                    // When thumbnails are enabled, the diagram image is rendered to a file,
                    // embedded as a linked resource and referenced from the HTML through its cid:
                    // content id, so it shows inline in the mail.
                    if (NotificationServiceOptions.DiagramThumbnail)
                    {
                        diagramThumbnail = StableHashGenerator.CreateDiagramThumbnail(notify.Item1.RepositoryId, notify.Item1.GUID);
                        var image = bodyBuilder.LinkedResources.Add(diagramThumbnail);
                        // A freshly generated message id serves as the content id, so each
                        // embedded thumbnail gets a distinct cid: reference within the same
                        // e-mail.
                        image.ContentId = MimeUtils.GenerateMessageId();
                        bodyBuilder.HtmlBody += $"<br /><img src=\"cid:{image.ContentId}\">";
                        bodyBuilder.HtmlBody += "<hr>";
                    }

                    hasChanged = true;
                    // diagramThumbnail stays empty when thumbnails are off, so a file is deleted
                    // only when one was created for this subscription.
                    if (!string.IsNullOrEmpty(diagramThumbnail))
                        StableHashGenerator.DeleteFile(diagramThumbnail);
                }

                // Users whose subscriptions matched no changes get no e-mail at all.
                if (!hasChanged)
                {
                    usersWithoutChanges++;
                    _logger.LogInformation(
                        "No notification changes detected for userId {userId}, email {email}; email skipped",
                        subscribeByusers.Key,
                        subscribe1.User.Email);
                    continue;
                }
                // Counted before sending, so usersWithChanges also includes users whose send later
                // fails.
                usersWithChanges++;
                sendAttempts++;

                _logger.LogDebug(
                    "Sending notification email to userId {userId}, email {email}",
                    subscribeByusers.Key,
                    subscribe1.User.Email);

                // Send errors are caught here rather than by the outer handler, so they are
                // counted as sendFailures; subscriptions already deleted above stay deleted even
                // if the send fails.
                try
                {
                    await EmailSender.SendEmailAsync(subscribe1.User.Email, "Infoport Notification", bodyBuilder);
                    sendSuccesses++;
                    _logger.LogInformation(
                        "Notification email sent to userId {userId}, email {email}",
                        subscribeByusers.Key,
                        subscribe1.User.Email);
                }
                catch (Exception ex)
                {
                    sendFailures++;
                    _logger.LogError(
                        ex,
                        "Sending notification email failed for userId {userId}, email {email}, repositoryId {repositoryId}, guid {guid}",
                        subscribeByusers.Key,
                        subscribe1.User.Email,
                        subscribe1.RepositoryId,
                        subscribe1.GUID);
                }
            }
            catch (Exception exNotify)
            {
                // Logs the first subscription's repository and GUID as context, even though the
                // failure may concern another subscription of the same user.
                var subscribe1 = subscribeByusers.Values.First();
                _logger.LogError(
                    exNotify,
                    "Problem while processing notifications for userId {userId}, email {email}, repositoryId {repositoryId}, guid {guid}",
                    subscribeByusers.Key,
                    subscribe1.User.Email,
                    subscribe1.RepositoryId,
                    subscribe1.GUID);
            }

        }

        // One summary line shows how many users were e-mailed, skipped or failed, and how many
        // subscriptions were removed.
        _logger.LogInformation(
            "Notification run summary: usersTotal {usersTotal}, usersProcessed {usersProcessed}, usersWithDetectedChanges {usersWithDetectedChanges}, usersWithoutDetectedChanges {usersWithoutDetectedChanges}, sendAttempts {sendAttempts}, sendSuccesses {sendSuccesses}, sendFailures {sendFailures}, deletedSubscriptions {deletedSubscriptions}",
            usersTotal,
            usersProcessed,
            usersWithChanges,
            usersWithoutChanges,
            sendAttempts,
            sendSuccesses,
            sendFailures,
            deletedSubscriptions);
    }

    /// <summary>
    ///     The method take model (contain GUID of diagram) and hash (unique value for diagram) and updates the hash (unique
    ///     value for diagram) in the database
    /// </summary>
    public async Task SavingNotificationHashesAsync(IList<(NotificationHash, string hash)> notifies)
    {
        // Writes each (record, new hash) pair one after another, blocking on every save; this
        // makes a reported change the new baseline, so it is not reported again on the next run.
        foreach (var (model, hash) in notifies)
            NotificationStore.SaveNotificationHash(model, hash).Wait();
    }

    /// <summary>
    ///     One pass over the subscriptions of an interval: compare hashes per repository, e-mail the affected
    ///     users, then store the new hashes.
    /// </summary>
    protected async Task NotifyAsync(NotificationInterval NOTIFICATION_INTERVAL, string NAME, CancellationToken cancellationToken)
    {
        // The whole run executes on a thread-pool thread; the cancellation token is passed only to
        // Task.Run and is not checked once the work has started.
        await Task.Run(() =>
        {
            // Three option checks end the run early with a log entry: notifications switched off,
            // no e-mail server configured, or no licence for notifications.
            if (!NotificationServiceOptions.NotificationActive)
            {
                _logger.LogInformation("Starting {name} is disabled", NAME);
                return;
            }

            if (!NotificationServiceOptions.IsConfiguredEmailServer)
            {
                _logger.LogWarning("Email server is not configured. {name}", NAME);
                return;
            }

            if (!NotificationServiceOptions.HasNotificationLicence)
            {
                _logger.LogWarning("Your license does not support notifications. {name}", NAME);
                return;
            }

            // A static lock per interval shared by every instance; a run that overlaps is skipped
            // and logged, not queued behind the current one.
            var Lock = Locks.GetOrAdd(NOTIFICATION_INTERVAL, _ => new object());
            // TryEnter returns at once instead of waiting. The steps below block with Result and
            // Wait rather than awaiting, which keeps the run on the thread that entered the
            // Monitor; Monitor.Exit must be called on that same thread.
            if (Monitor.TryEnter(Lock))
            {
                // Code that accesses resources that are protected by the lock.
                try
                {
                    _logger.LogInformation("Starting {name}", NAME);

                    // start and finish are static, so every interval and instance writes the same
                    // pair; finish is reset to DateTime's default value while a run is in
                    // progress.
                    start = DateTime.Now;
                    finish = new DateTime();

                    // Order matters: the comparison needs the subscriptions, the e-mail step needs
                    // the comparison result, and hashes are saved only after the e-mails, so a
                    // change reported in this run becomes the baseline for the next.
                    var notificationSubscribes = GetNotificationSubscribesByInterval(NOTIFICATION_INTERVAL).Result;
                    IList<(NotificationHash, string)> notifyDictoins = ComparingAllSubscriptionsByRepoIfHashIsChangedAddingToListAsync(notificationSubscribes).Result;
                    CheckingAllSubscriptionsByUserIfSubscriptionIsInNotifiesSendingEmailAsync(notificationSubscribes, notifyDictoins).Wait();
                    // If an exception escapes an earlier step, this line is skipped and the old
                    // hashes stay, so the same changes are found again on the next run.
                    SavingNotificationHashesAsync(notifyDictoins).Wait();

                    _logger.LogInformation("Finishing {name}", NAME);
                }
                catch (Exception exception)
                {
                    // Only the message text and the run name are logged; the exception object and
                    // its stack trace are not passed to the logger.
                    _logger.LogError(exception.Message + " " + NAME);
                }
                finally
                {
                    // finish is set whether the run succeeded or failed, and the lock is released
                    // in every case, so the next scheduled run for this interval can enter.
                    finish = DateTime.Now;
                    Monitor.Exit(Lock);
                }
            }
            else
            {
                // Another run of the same interval still holds the lock; this call does nothing
                // beyond logging the warning.
                _logger.LogWarning("Parallel running {name}", NAME);
            }
        }, cancellationToken);
    }

    /// <summary>
    /// Start time of the most recent run of any interval.
    /// </summary>
    public static DateTime start;

    /// <summary>
    /// End time of the most recent run of any interval; it holds DateTime's default value while a
    /// run is in progress.
    /// </summary>
    public static DateTime finish;

    /// <summary>
    /// One lock object per interval, created on first use and kept for the life of the process;
    /// being static, it makes separate instances exclude each other too.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<NotificationInterval, object> Locks = new();

    /// <summary>
    /// Heading phrase for the e-mail; an interval not listed maps to an empty string, which leaves
    /// the bold part of the heading blank.
    /// </summary>
    private static string TextByNotificationInterval(NotificationInterval notificationInterval)
    {
        return notificationInterval switch
        {
            NotificationInterval.Hour => "Hourly list of changes",
            NotificationInterval.Day => "Daily list of changes",
            NotificationInterval.Week => "Weekly change list",
            _ => string.Empty
        };
    }
}
