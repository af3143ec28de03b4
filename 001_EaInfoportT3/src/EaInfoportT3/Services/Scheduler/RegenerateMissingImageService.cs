/*
 * Walks every non-archived repository, finds the diagrams whose PNG is absent from the disk cache,
 * and asks TreeManager for each of those images so it is produced again. RegenerateAsync runs the
 * whole pass on a thread-pool thread under a static lock, so an overlapping call logs a warning
 * instead of running a second pass. Diagram GUIDs come either from the cached repository tree or
 * from the database, chosen per repository by the OnlyByTreeCache option. Before each image
 * request the pass waits for the background task queue to drain, so it runs behind other queued
 * work.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Data;
using EaInfoportT3.Models.RepoTreeNode;
using EaInfoportT3.Models.RepoTreeNode.Branch;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Services.Scheduler
{
	public class RegenerateMissingImageService
	{
		/// <summary>
		/// The OnChange callback replaces this when the options named after the job change. It is
		/// read per repository and per diagram, so new values take effect during a running pass.
		/// </summary>
		private RegenerateMissingImageJobOptions _options;
		// Cross thread threat. It monitors the start and finish of the service
		public static DateTime start;
		public static DateTime finish;

		private readonly IServiceScopeFactory _serviceScopeFactory;
		private readonly ILogger<RegenerateMissingImageService> _logger;
		private static readonly object Lock = new object();

		public RegenerateMissingImageService(IOptionsMonitor<RegenerateMissingImageJobOptions> options,
			ILogger<RegenerateMissingImageService> logger, IServiceScopeFactory serviceScopeFactory)
		{
			_options = options.Get(RegenerateMissingImageJob.JobName);
			options.OnChange((opt, name) =>
			{
				if (name == RegenerateMissingImageJob.JobName)
				{
					_options = opt;
				}
			});
			_logger = logger;
			this._serviceScopeFactory = serviceScopeFactory;
		}

		public async Task RegenerateAsync()
		{
			await Task.Run(() =>
			 {
				 // TryEnter with no timeout returns false at once when another pass holds the
				 // lock, so a second call finishes without waiting.
				 if (Monitor.TryEnter(Lock))
				 {
					try
					{
						 _logger.LogInformation("Starting {name}", nameof(RegenerateMissingImageService));
						 start = DateTime.Now;
						 // While a pass runs, finish holds default(DateTime), which is
						 // DateTime.MinValue. The finally block sets it again, so it is set even
						 // when the pass throws.
						 finish = new DateTime();
						 // A fresh scope per pass gives this singleton its own scoped instances,
						 // and they are disposed when the pass ends.
						 using (IServiceScope repositoryScope = _serviceScopeFactory.CreateScope())
						 {
							 RepositoryDbContextList  repositoryDbContextList = repositoryScope.ServiceProvider.GetService<RepositoryDbContextList>();
							 TreeManager              treeManager             = repositoryScope.ServiceProvider.GetService<TreeManager>();
							 IBackgroundTaskQueue     backgroundTaskQueue     = repositoryScope.ServiceProvider.GetService<IBackgroundTaskQueue>();
							 IDiskCache               _diskCache              = repositoryScope.ServiceProvider.GetService<IDiskCache>();

							 var repoManager = repositoryScope.ServiceProvider.GetService<RepositoryManager<Calvovia.AspNetCore.Identity.Repository, ApplicationUser, ApplicationGroup>>();

							 foreach (var repository in repositoryDbContextList.DbContextList)
								{
									// An exception for one repository, such as a failed lookup or
									// tree cast, is logged and the loop moves on to the next
									// repository.
									try
									{
										var repo = repoManager.FindByIdAsync(repository.Key).Result;
										if (repo.Archive)
										{
											_logger.LogDebug("Repo {repo} is archive and regeneration will be skipped",repository.Key);
											continue;
										}
										// When OnlyByTreeCache is true, only diagrams already
										// present in the in-memory tree are listed. When it is
										// false, the database supplies every diagram GUID.
										var image = _options.OnlyByTreeCache ? 
										GetDiagramsFromTreeCache(treeManager, repository) :
										GetDiagramsFromDatabase(treeManager, repository);

										foreach (string diagramGuid in image)
										{
											// The key drops the braces and adds a wildcard, so
											// "{1A2B}" becomes "1A2B*.png". Only a miss leads to
											// regeneration.
											if (!_diskCache.TryGetValue(repository.Key, diagramGuid.TrimStart('{').TrimEnd('}') + "*.png", new System.DateTime(), out string cache))
											{
												// The configured gap is slept first, then the loop
												// polls once a second until the queue reports empty.
												Thread.Sleep(_options.GapMiliseconds);
												while (!backgroundTaskQueue.IsEmpty)
												{
													Thread.Sleep(1000);
												}
												try
												{
													treeManager.GetDiagramImage(repository.Key, diagramGuid, repo.ArchiveDiagramCount);
												}
												catch (Exception e)
												{
													// Only the message is logged, and the next diagram
													// is still tried.
													_logger.LogError("Regenerating diagram {guid} failed with message {message}",diagramGuid,e.Message );
												}

											}
											
										}
										
									}
									catch (Exception e)
									{
										_logger.LogError(e.ToString());
									}

								}
						 }
						 _logger.LogInformation("Finishing {name}", nameof(RegenerateMissingImageService));
						 
					 }
					 finally
					{
						 finish = DateTime.Now;
						 // Ensure that the lock is released.
						 Monitor.Exit(Lock); 
					}

				 }
				 else
				 {
					 _logger.LogWarning("Parallel running {name}", nameof(RegenerateMissingImageService));
				 }

			 }
			 );


		}

		private static List<string> GetDiagramsFromTreeCache(TreeManager _treeManager, KeyValuePair<int,RepositoryDbContext> repository)
		{
			// The result is cast to RepoTreeBranchRoot and enumerated. Only RepoTreeBranchDiagram
			// nodes are kept, and their Guid values are returned.
			var repositoryRoot = (RepoTreeBranchRoot)_treeManager.GetRepository(repository.Key);
			var tmpResult = repositoryRoot.Where(b => b is RepoTreeBranchDiagram).Select(b => b.Guid).ToList();
			return tmpResult;
		}

		private static List<string> GetDiagramsFromDatabase(TreeManager _treeManager, KeyValuePair<int,RepositoryDbContext> repo)
		{
			// Waits synchronously for the tuples and keeps only the GUID in Item1. The modified
			// date is dropped.
			var tmpDiagrams = _treeManager.LoadAllDiagramsGuidAndModifiedDateAsync(repo.Key).Result;
			var tmpResult = tmpDiagrams.Select(t => t.Item1).ToList();
			return tmpResult;
		}
	}
}
