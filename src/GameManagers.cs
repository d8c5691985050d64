/// <summary>
/// Lazily created singleton that counts the running level's enemies and how many have died.
/// </summary>
public class GameManagers
{
    private static GameManagers _instance;

    public int enemyDie;

    public int TotalEnemy;

    public static GameManagers Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameManagers();
            }

            return _instance;
        }
    }
}
