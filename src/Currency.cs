/*
 * Keeps a coin balance in PlayerPrefs under "Coins". Every read reloads it, and UpdateCoins
 * reloads it, adds or subtracts, and then writes it back.
 */
using UnityEngine;

public class Currency
{
    // members
    private static int _Coins;
    
    // methods
    public static int GetCoinAmount ( )
    {
		ManagePlayerPrefs();
        return _Coins;
    }

    public static void UpdateCoins ( int coins, bool deductCoins )
    {
		ManagePlayerPrefs();
        if (deductCoins == false)
        {
            _Coins += coins;
        }
        else if (deductCoins == true)
        {
            _Coins -= coins;
            // Deductions floor at zero: a balance of 30 minus 50 is stored as 0.
            if (_Coins <= 0)
            {
                _Coins = 0;
            }
        }
		ManagePlayerPrefs(false);
    }

    private static void ManagePlayerPrefs ( bool getCoins = true )
    {
        if (getCoins)
        {
            _Coins = PlayerPrefs.GetInt("Coins" , 0);
        }
        else
        {
            PlayerPrefs.SetInt("Coins" , _Coins);
        }
    }
}
