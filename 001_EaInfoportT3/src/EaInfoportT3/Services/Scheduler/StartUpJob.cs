/*
 * Warms the repository tree cache at application start in two stages. ExecuteAsync first loads
 * every repository's tree to a shallow depth and logs how many diagrams, elements and packages the
 * tree holds. It then queues a background work item that reloads each non-archived repository to a
 * greater depth. Both depths come from configuration, and new StartUpJobOptions instances supply
 * the fallbacks of 3 and 7. Each stage opens its own DI scope, because the first scope is disposed
 * as soon as the work item is queued.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CronScheduler.Extensions.Scheduler;
using CronScheduler.Extensions.StartupInitializer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using EaInfoportT3.Data;
using EaInfoportT3.Models.RepoTreeNode.Branch;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using System.Linq;
using EaInfoportT3.Services.Repository;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Services.Scheduler
{

	/// <summary>
	/// This job never reads these properties from configuration. Only the initial values of a new
	/// instance serve as fallbacks.
	/// </summary>
	public class StartUpJobOptions : SchedulerOptions
	{
		public int InitialLoadCacheDeep { get; set; } = 3;

		public int MaximumAutoCacheDeep { get; set; } = 7;
		// You can add additional properties to the options and use them in your scheduled jobs
	}

	public class StartUpJob : IStartupJob
	{
		private readonly IServiceScopeFactory _serviceScopeFactory;
		private readonly ILogger<RegenerateMissingImageService> _logger;
		private readonly IConfiguration _configuration;

		public StartUpJob(ILogger<RegenerateMissingImageService> logger, IConfiguration configuration, IServiceScopeFactory serviceScopeFactory)
		{
			_logger                  = logger;
			_configuration           = configuration;
			_serviceScopeFactory     = serviceScopeFactory;
		}

		public Task ExecuteAsync(CancellationToken cancellationToken = default)
		{
			return Task.Run(() =>
			{
				// Two lookups with rising priority. Background:InitialLoadCacheDeep is read first,
				// falling back to 3. StartupJobs:PrefetchRepositoryCacheJob:InitialLoadCacheDeep
				// then overrides it when present. If only Background sets 4, the depth is 4, and
				// if both keys are set, the second wins.
				int InitialLoadCacheDeep = _configuration.GetSection("Background").GetValue("InitialLoadCacheDeep", new StartUpJobOptions().InitialLoadCacheDeep);
				InitialLoadCacheDeep = _configuration.GetSection("StartupJobs").GetSection("PrefetchRepositoryCacheJob").GetValue("InitialLoadCacheDeep", InitialLoadCacheDeep);
				
				
				using (IServiceScope repositoryScope = _serviceScopeFactory.CreateScope())
				 {
					 RepositoryDbContextList  repositoryDbContextList = repositoryScope.ServiceProvider.GetService<RepositoryDbContextList>();
					 TreeManager              treeManager             = repositoryScope.ServiceProvider.GetService<TreeManager>();
					 // Without a TreeManager neither stage runs, because the method returns before
					 // loading or queuing anything.
					 if (treeManager == null)
                     {
						 _logger.LogCritical("Cannot access Tree Manager, check license key in appsettings!");
						 return;
                     }
					 IBackgroundTaskQueue     backgroundTaskQueue     = repositoryScope.ServiceProvider.GetService<IBackgroundTaskQueue>();
					 
						
					
					// Unlike the queued stage, this loop does not check the Archive flag, so
					// archived repositories are also loaded to the initial depth.
					foreach (var repository in repositoryDbContextList.DbContextList)
					{
						_logger.LogInformation("{method} on repository {repo} with deep {deep} starting", "Initial Load Cache", repository.Key, InitialLoadCacheDeep);
						
                        #region InitialLoadCache
						
						var repositoryRoot = (RepoTreeBranchRoot) treeManager.GetRepository(repository.Key, deep: InitialLoadCacheDeep);
						// Each Count enumerates the whole root again, so these logs walk the tree
						// three times.
						_logger.LogInformation("Cache contains {diag} diagrams",repositoryRoot.Count( x => x is RepoTreeBranchDiagram));
						_logger.LogInformation("Cache contains {elem} elements",repositoryRoot.Count( x => x is RepoTreeBranchElement));
						_logger.LogInformation("Cache contains {pack} packages",repositoryRoot.Count( x => x is RepoTreeBranchPackage));
						
						 
						 _logger.LogInformation("{method} on repository {repo} with deep {deep} finished", "Initial Load Cache", repository.Key, InitialLoadCacheDeep);
					}

					#endregion

					// The work item builds its own scope (repositoryScope2) instead of reusing
					// treeManager, because repositoryScope is disposed when this using block ends.
					backgroundTaskQueue.QueueBackgroundWorkItem(
							token =>
							{
								// The delegate hands the caching to a separate Task.Run and
								// returns Task.CompletedTask without awaiting tmp. The token only
								// stops that task if it is cancelled before the task starts.
								var tmp = Task.Run(() =>
								 {
									 // These keys are read when the work item runs, using the same
									 // two-level lookup as above. Background:MaximumAutoCacheDeep
									 // is read first, falling back to 7, and the StartupJobs key
									 // overrides it when present.
									 int MaximumAutoCacheDeep = _configuration.GetSection("Background").GetValue("MaximumAutoCacheDeep", new StartUpJobOptions().MaximumAutoCacheDeep);
									 MaximumAutoCacheDeep = _configuration.GetSection("StartupJobs").GetSection("PrefetchRepositoryCacheJob").GetValue("MaximumAutoCacheDeep", MaximumAutoCacheDeep);
									 using (IServiceScope repositoryScope2 = _serviceScopeFactory.CreateScope())
									 {
										 RepositoryDbContextList repositoryDbContextList2 = repositoryScope2.ServiceProvider.GetService<RepositoryDbContextList>();
										 TreeManager             treeManager2             = repositoryScope2.ServiceProvider.GetService<TreeManager>();
										 

										 var repoManager = repositoryScope2.ServiceProvider.GetService<RepositoryManager<Calvovia.AspNetCore.Identity.Repository, ApplicationUser, ApplicationGroup>>();
										  foreach (var repository in repositoryDbContextList2.DbContextList)
											  {
												  var repo = repoManager.FindByIdAsync(repository.Key).Result;

												  // Archived repositories are skipped only in this
												  // deeper stage.
												  if (repo.Archive)
												  {
													  _logger.LogDebug("Repo {repo} is archive and full caching will be skipped",repository.Key);
													  continue;
												  }

												  _logger.LogInformation("{method} on repository {repo} for deep {deep} starting", "Maximum Auto Cache", repository.Key, MaximumAutoCacheDeep);

												  var repositoryRoot2 = (RepoTreeBranchRoot) treeManager2.GetRepository(repository.Key, deep: MaximumAutoCacheDeep);

												  _logger.LogInformation("Cache contains {diag} diagrams", repositoryRoot2.Count(x => x is RepoTreeBranchDiagram));
												  _logger.LogInformation("Cache contains {elem} elements", repositoryRoot2.Count(x => x is RepoTreeBranchElement));
												  _logger.LogInformation("Cache contains {pack} packages", repositoryRoot2.Count(x => x is RepoTreeBranchPackage));

												  
												  _logger.LogInformation("{method} on repository {repo} for deep {deep} finished", "Maximum Auto Cache", repository.Key, MaximumAutoCacheDeep);
											  }
										 }
									 
									 return Task.CompletedTask; 
								 }
									 
								 , token);

								return Task.CompletedTask;
							}
						 );



				 }

			},cancellationToken);


		}


	}
}
