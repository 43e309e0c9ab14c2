/// <summary>
/// This class contains information about the action performed by the user on a slider, a BAR, a style,
/// when on the BAR, style or slider page.
/// </summary>
internal class actionType
{
    private const int ADDING = 1;//when the user is adding a new element
    private const int EDITING = 2;//when the user is editing an existing element
    private const int CLONING = 3; //when the user is cloning an existing element
    /// <summary>
    /// This is zero until a setter runs, so no is* method returns true by default.
    /// </summary>
    private int actionValue;

    internal actionType()
    { }//constructor

    
    /// <summary>
    /// An unset action reports "created", like adding or cloning; only editing reports "edited".
    /// </summary>
    internal string getVerbPastTense()
    {
        if (isAdding() || isCloning())
            return "created";
        else if (isEditing())
            return "edited";
        else
            return "created";

    }//end of getVerb
    //set functions
    internal void setIsAdding()
    {
        actionValue = ADDING;
    }
    internal void setIsEditing()
    {
        actionValue = EDITING;
    }
    internal void setIsCloning()
    {
        actionValue = CLONING;
    }
    //get functions
    internal bool isAdding()
    {
        return actionValue == ADDING;
    }
    internal bool isEditing()
    {
        return actionValue == EDITING;
    }
    internal bool isCloning()
    {
        return actionValue == CLONING;
    }
}//end of classs
