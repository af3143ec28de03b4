using System;
using Calvovia.EntArch.Repository.Entity;
using Calvovia.Models.Audit;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Publication;

namespace EaInfoportT3.AuditLog;

/// <summary>
/// Interface komponente koja služji za audit log 
/// </summary>
public interface IAuditServiceEADbChange
{

    /// <summary>
    /// Strara metoda koja se koristi da bi se napisao zapis u Audit tablu
    /// <br/>
    /// Ovu metodu se <b>nebi trebalo</b> koristi jer ne radi kako bi trebala
    /// </summary>
    /// <param name="audit">Objekt klase Audit unutar koje se nalaze podatci potrebni za audit zapis</param>
    [Obsolete("Původně se použivalo, když jsme ještě nepřidali další Audit logy")]
    void WriteDbContextChangesOld(Audit audit);
        
    /// <summary>
    /// Stara metoda koja se koristi da bi se napisao zapis u Audit tablu
    /// <br/>
    /// Ovu metodu se <b>nebi trebalo</b> koristi jer ne radi kako bi trebala
    /// </summary>
    /// <param name="audit">Objekt klase Audit unutar koje se nalaze podatci potrebni za audit zapis</param>
    [Obsolete("Původně se použivalo, když jsme ještě nepřidali další Audit logy")]
    void WriteDComChangesOld(Audit audit);

    /// <summary>
    /// Nova metoda koja se koristi da bi se napisao zapis u Audit tablu
    /// </summary>
    /// <param name="kind">Vrsta koja označava tip objekta koji se dohvata</param>
    /// <param name="dcomObject">Objekt tipa model sa DCOM-a</param>
    /// <param name="auditType">Tip audit eventa</param>
    /// <param name="userId">Id korisnika nad kojim se event desio</param>
    /// <param name="repoId">Id repozitorija nad kojim se event desio</param>
    /// <param name="elementId">Id modela</param>
    void WriteAudit(DetailKind kind, object dcomObject, AuditType auditType, string userId, int repoId, string elementId = null);
        
    /// <summary>
    /// Nova metoda koja se koristi da bi se napisao zapis u Audit tablu
    /// </summary>
    /// <param name="kind">Vrsta koja označava tip objekta koji se dohvata</param>
    /// <param name="entarchObject">Objekt tipa model sa definisane entitete</param>
    /// <param name="auditType">Tip audit eventa</param>
    /// <param name="userId">Id korisnika nad kojim se event desio</param>
    /// <param name="repoId">Id repozitorija nad kojim se event desio</param>
    /// <param name="elementId">Id modela</param>
    void WriteAuditEntArch(DetailKind kind, EntArchWhatever entarchObject, AuditType auditType, string userId, int repoId, string elementId = null);
        
    /// <summary>
    /// Metoda koja se koristi da bi se napisao audit na temelju dcom promjena
    /// </summary>
    /// <param name="audit">Objekt klase Audit unutar koje se nalaze podatci potrebni za audit zapis</param>
    void LogDcomChange(Audit audit);
        
    /// <summary>
    /// Metoda koja se koristi da bi se napisao audit na temelju DbContext promjena
    /// </summary>
    /// <param name="audit">Objekt klase Audit unutar koje se nalaze podatci potrebni za audit zapis</param>
    void LogDbContextChange(Audit audit);
    
}
