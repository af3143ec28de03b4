using System.Diagnostics;
using Calvovia.AspNetCore.Identity;
using EA;
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Services.EaDcom;

/// <summary>
///     Stellt die Funktionen zur veresinfachten Nutzung der DCOM Schnittstelle zur Verfügung
/// </summary>
public class Dcom
{
    /// <summary>
    ///     Repository Lister in dem die EA Repositories liegen.
    /// </summary>
    private readonly Dictionary<int, EA.Repository> EapList = [];

    private readonly ILogger _logger;
    private readonly InfoportDbContext _infoportDbContext;
    /// <summary>
    ///     Konstruktor
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="infoportDbContext"></param>
    public Dcom(ILogger<Dcom> logger, InfoportDbContext infoportDbContext)
    {
        _logger = logger;
        _infoportDbContext = infoportDbContext;
    }
    /// <summary>
    ///     Greift auf die Liste mit eap Dateien zu, um per DCOM auf die Repositories zugreifen zu können. Sorgt dafür, dass
    ///     das entsprechende Repository Instanziert bzw. geöffnet wurde.
    /// </summary>
    /// <param name="repoId">
    ///     Repository Schlüssel
    /// </param>
    /// <returns>
    ///     Gibt ein EA Repository
    /// </returns>
    public EA.Repository this[int repoId]
    {
        get
        {
            _logger.LogTrace("Ensure DCOM instance for Repository {id}", repoId);
            // Reuses a cached instance only when it exists and answers a probe call; otherwise the
            // slot is cleared and rebuilt.
            lock (EapList)
            {
                if (!EapList.ContainsKey(repoId) || EapList[repoId] == null! || !RPC(repoId))
                {
                    // The slot is cleared and rebuilt inside the lock, so only one thread
                    // recreates the instance.
                    EapList[repoId] = null!;
                    _logger.LogDebug("Regenerate DCOM instance for Repository {id}", repoId);
                    if (EapList[repoId] == null!)
                    {
                        Instance(repoId);
                        // When opening fails, OpenFile leaves the slot null and this getter
                        // returns null.
                        OpenFile(repoId);
                    }
                }

                return EapList[repoId];
            }
        }
        set
        {
            lock (EapList)
            {
                EapList[repoId] = value;
            }
        }
    }

    /// <summary>
    /// Probes the instance with a cheap call; any exception marks it as unusable.
    /// </summary>
    private bool RPC(int repoId)
    {
        try
        {
            EapList[repoId].GetProjectInterface();
            return true;
        }
        catch
        {
            // try kill
            try
            {
                EA.Repository damaged = EapList[repoId];
                // Shutdown of the failed instance runs in the background so the request does not
                // wait on a hung process, and any errors it raises are not observed.
                Task.Run(() =>
                {
                    _logger.LogWarning("Instance Interop.EA for Repository {id} is damaged and will be removed", repoId);
                    damaged.CloseFile();
                    damaged.Exit();
                    _logger.LogWarning("Instance Interop.EA for Repository {id} was removed", repoId);
                });
            }
            catch (Exception e)
            {
                _logger.LogError(e.Message);
                // ignore
            }

            return false;
        }
    }

    /// <summary>
    ///     Instanziert eine Eap-Datei bzw. bereitet sie auf das Öffnen vor.
    /// </summary>
    /// <param name="repoId">
    ///     Repository Schlüssel
    /// </param>
    private void Instance(int repoId)
    {
        _logger.LogInformation("Instance Interop.EA for Repository {id} starting", repoId);
        EapList[repoId] = new RepositoryClass();
        _logger.LogInformation("Instance Interop.EA for Repository {id} finished", repoId);
    }

    /// <summary>
    ///     Öffnet eine EA Datei
    /// </summary>
    /// <param name="repoId"></param>
    private void OpenFile(int repoId)
    {
        Calvovia.AspNetCore.Identity.Repository rep = _infoportDbContext.Repositories
            .AsNoTracking()
            .First(r => r.Id.Equals(repoId));
        _logger.LogInformation("OpenFile {file} starting", rep.EapFile);
        // Suppresses the security prompt, since no user is present to answer it.
        EapList[repoId].SuppressSecurityDialog = true;

        // OpenFile2 with credentials is used only when a username is configured.
        var success = string.IsNullOrEmpty(rep.EapUsername)
            ? EapList[repoId].OpenFile(rep.EapFile)
            : EapList[repoId].OpenFile2(rep.EapFile, rep.EapUsername, rep.EapPassword);

        _logger.LogInformation("OpenFile {file} finished", rep.EapFile);
        if (!success)
        {
            // invalidate connection
            try
            {
                EapList[repoId].Exit();
            }
            catch (Exception e)
            {
                _logger.LogError(e.Message);
            }
            EapList[repoId] = null!;
            _logger.LogError("OpenFile {file} failed", rep.EapFile);
        }
    }

    /// <summary>
    ///     Make sure not to overload th PC and kell all DCOMs on error
    /// </summary>
    /// <param name="repoCount"></param>
    /// <param name="maxDcomInstances"></param>
    public void CheckInstances(int repoCount, int maxDcomInstances)
    {
        // 0=infinity DCOM count-> no chek needed
        if (maxDcomInstances == 0)
        {
            return;
        }

        Process[] infoports = Process.GetProcessesByName("EAInfoportT3");
        var dcomProcesses = Process.GetProcessesByName("EA");

        _logger.LogDebug(
            "{inf} Infoport instances, {repos} Repositories in this Instance, {max} maxDcomInstances. {dc} running DCOMs",
            infoports.Length,
            repoCount, maxDcomInstances, dcomProcesses.Length);
        // The allowance is infoport processes × repositories × maxDcomInstances; for example, 2 ×
        // 3 × 1 = 6, so a seventh EA process triggers the cleanup.
        if (dcomProcesses.Length <= infoports.Length * repoCount * maxDcomInstances)
        {
            return;
        }

        // to many DCOM processes
        _logger.LogError("Too many ({length}) DCOMs", dcomProcesses.Length);
        // Every EA process on the machine is killed, including ones in use by other infoport
        // instances; cached references then fail the probe and are recreated on next access.
        foreach (Process process in dcomProcesses)
        {
            try
            {
                process.Kill();
                _logger.LogError("DCOM {id} killed", process.Id);
            }
            catch (Exception e)
            {
                // ignore
                _logger.LogError("{e}", e.Message);
            }
        }
    }
}
