/*
 * Singleton that, on Initialize, builds the string storage from the StringBag/ resource path and
 * exposes it through StringBagStorage.
 */
using PelbeLor.Library.Unity;

public class LogicDataManager : TMonoSingleton<LogicDataManager>
{
    #region Constant Variable
    #endregion

    #region Public Function
    public string DatabasePath
    {
        get { return string.Empty; }
    }

    public StringBagStorage StringBagStorage
    {
        // Null until Initialize has run.
        get { return m_stringBagStorage; }
    }
    #endregion

    #region Private Function
    public override void Initialize()
    {
        loadSystem(string.Empty);
    }

    private void loadSystem(string path)
    {
        // Each call replaces any previous storage with a fresh one.
        m_stringBagStorage = new StringBagStorage("StringBag/");
    }
    #endregion

    #region Variable
    private const string m_kDatabasePath = "";
    
    //data
    private StringBagStorage m_stringBagStorage = null;
    #endregion
}
