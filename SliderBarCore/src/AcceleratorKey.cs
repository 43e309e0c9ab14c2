/*
 * Wraps a Windows Forms Keys value; its hash code is that value as an int, and Equals compares
 * another object's hash code with it.
 */
using System;
using System.Windows.Forms;

public class AcceleratorKey
{
    private Keys key_;

    public AcceleratorKey()
	{
	}

	public AcceleratorKey(Keys key)
    {
        key_ = key;
    }

    //is there the combination key, ctrl and shift
    public Keys Key
    {
        get { return key_; }
        set { key_ = value; }
    }

    public override int GetHashCode()
    {
        return (int) key_;
    }

    public override bool Equals(Object obj)
    {
        if (obj != null && obj.GetHashCode() == (int)key_)
            return true;
        return false;
    }
}
