using System;

/// <summary>
/// The count of item upgrades the player can afford, and the tutorial's forced upgrade steps.
/// </summary>
public class PowerupLogic
{
    public event Action<int> OnCouldUpgradeNumChangeEvent;

    private int couldUpgradeItemNumbers;

    /// <summary>Each change is announced, so badges follow the count.</summary>
    public int CouldUpgradeItemNumbers
    {
        get { return couldUpgradeItemNumbers; }
        set
        {
            couldUpgradeItemNumbers = value;
            if (OnCouldUpgradeNumChangeEvent != null)
            {
                OnCouldUpgradeNumChangeEvent(value);
            }
        }
    }

    public bool IsForceUpgradeRole { get; set; }
    public bool IsForcePowerup { get; set; }
    /// <summary>True until the first forced item upgrade is done.</summary>
    public bool IsFirst { get; set; }

    public void ForcePowerup()
    {
        IsForcePowerup = true;
        IsFirst = true;
    }
}
