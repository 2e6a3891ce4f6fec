namespace Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote
{
    /// <summary>
    /// UI languages; culture names with "_" in place of "-" (LanguageHelper converts them).
    /// </summary>
    public enum LanguageCode
    {
        de,
        en,
        es,
        fr,
        it,
        pl,
        pt_BR,
        zh_TW,
        zh_CN,
        qps_ploc
    }
}
