using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Politics
{
[Serializable]
public class _Calendar
{
     /// <summary>
     /// Indexed by year ID minus one, so the list must stay in ID order starting at 1.
     /// </summary>
     internal List<_Year> Years;

    /** Create the calendar which contains 2 years (104 weeks), tiers and elements. */
    public _Calendar()
    {
        Years = new List<_Year>();
        Years.Add(new _Year(this, 1));
        Years.Add(new _Year(this, 2));

        // Runs after both years exist because planning reads the current Year through this list;
        // Add also refreshes the view, so the game view must already be set up.
        Plan();
    }

    /** Get current year. */    
    internal _Year Year
    {
        get
        {
            // Instance.Year is 1-based; a value outside 1 to 2 throws.
            return Years[Instance.Year - 1];
        }
    }

    /** Get current week. */
    internal _Week Week
    {
        get
        {
            return Year.Weeks[Instance.Week - 1];
        }
    }

    /** Plan some elements depending on game mode. */
    internal void Plan()
    {
        switch (Instance.Data.Mode)
        {
        case Instance._Mode.Random:
        case Instance._Mode.Standard:            
        case Instance._Mode.Advanced:
            // Starting elements are only planned in the first year; later years get only the
            // random ones.
            if (Instance.Year == 1)
                PlanStart();

            PlanYear();
            break;

        case Instance._Mode.Benchmark:
            Add(new _Election(), 10, Mode.Force);
            Add(new _VotePerson(), 12, Mode.Force);
            Add(new _VoteResearch(), 20, Mode.Force);

            break;

        case Instance._Mode.Tutorial:
            Add(new _Election(), 6, Mode.Force);
            Add(new _VotePerson(), 12, Mode.Force);
            Add(new _VoteResearch(), 20, Mode.Force);

            break;
        }
    }

    /** Plan starting elements at the begining of the game */
    internal void PlanStart()
    {
        // Any result other than 6 or 9 uses the week 8 schedule; 6 and 9 move every vote 2 or 4
        // weeks later.
        switch (Instance.Country.CheckAmendment(3))
        {
        case 5:
        default:
            Add(new _Election(), 8, Mode.Force);
            Add(new _VotePerson(), 10, Mode.Force);
            if (Instance.Country.ResearchesAvailable.Count > 0)
                Add(new _VoteResearch(), 18, Mode.Force);
            break;
        case 6:
            Add(new _Election(), 10, Mode.Force);
            Add(new _VotePerson(), 12, Mode.Force);
            if (Instance.Country.ResearchesAvailable.Count > 0)
                Add(new _VoteResearch(), 20, Mode.Force);
            break;
        case 9:
            Add(new _Election(), 12, Mode.Force);
            Add(new _VotePerson(), 14, Mode.Force);
            if (Instance.Country.ResearchesAvailable.Count > 0)
                Add(new _VoteResearch(), 22, Mode.Force);
            break;
        }
    }

    /** Plan random elements during one year. */
    internal void PlanYear()
    {
        // Turn just before week 1 of the current year, e.g. year 2 gives 52, so offset 5 lands on
        // turn 57.
        int index = (Year.ID - 1) * _Year.WeekNumber;

        // Fundraising
        if (_Random.Probability(0.8f))
        {
            // Shift moves the fundraiser to the next free week if the drawn one is taken.
            Add(new _Fundraise(), index + _Random.Range(2, 10), Mode.Shift);
        }
        else
        {
            Add(new _Fundraise(), index + _Random.Range(2, 25), Mode.Shift);

            if (_Random.Probability(0.1f))
                Add(new _Fundraise(), index + _Random.Range(26, _Year.WeekNumber), Mode.Shift);
        }

        // Polls
        if (_Random.Probability(0.7f))
            Add(new _Poll(Instance.Country.Polls.Random <_PollData>()), index + _Random.Range(3, _Year.WeekNumber), Mode.Shift);
    }

    /** Add an element at the turn scheduled. 'Force' can replace current element, 'Shift' can shift element to the next free turn, 'Eventually' doesn't add element if the week is already taken. */
    internal enum Mode
    {
        Force,
        Replace, 
        Eventually, 
        Shift
    }
    internal bool Add(_Element e, int turn, Mode mode = Mode.Force)
    {
        // The current turn itself is allowed.
        if (turn < Instance.Turn)
        {
            Log.ERROR("insert element in the past not allowed: " + turn);
            return false;
        }

        // With two years the last valid turn is 104.
        if (turn > Years.Count * _Year.WeekNumber)
        {
            Log.ERROR("insert element is exceeding possible time: " + turn);
            return false;
        }
       
        // Turn is never before the current one, so the list starts in the current year and
        // weeks[0] is the week of that turn.
        List<_Week> weeks = GetNextWeeks(turn);
        _Week week = weeks[0];

        switch (mode)
        {
            // Replace behaves like Force here and overwrites any element already in the week.
            case Mode.Force:
            case Mode.Replace:
            default:
                e.Turn = turn;
                week.Element = e;
                break;
        
            case Mode.Shift:
                // Falls through into the next year if needed; fails only when every week from turn
                // to 104 is taken.
                if (weeks.Any(x => x.Element == null))
                {
                    week = weeks.Find(x => x.Element == null);

                    e.Turn = week.Turn;
                    week.Element = e;
                }
                else
                    return false;
                break;

            case Mode.Eventually:
                if(week.Element == null)
                {
                    e.Turn = turn;
                    week.Element = e;
                }
                else
                    return false;
                break;
        }

        // refresh the view
        Instance.Game.Calendar.Simple.Refresh(week.ID);

        return true;
    }

    /** Find last elements of the generic type from one year. */
    internal List<_Element> FindLastElements<T>(_Week start, int count)
    {
        List<_Element> res = new List<_Element>();

        // Weeks[start.ID - 1] is start itself, so the scan includes start and stops at week 1 of
        // the same year; results are newest first.
        for (int i = start.ID - 1; i >= 0; --i)
        {
            if(start.Year.Weeks[i].Element is T)
            {
                res.Add(start.Year.Weeks[i].Element);
                if(res.Count >= count)
                    return res;
            }
        }

        return res;
    }

    /** Remove all elements of the calendar. */
    internal void RemoveAll()
    {
        foreach (_Year year in Years)
        {
            foreach (_Week week in year.Weeks)
            {
                week.Element = null;
            }
        }

        // refresh the view
        Instance.Game.Calendar.Simple.RefreshAll();
    }

    /** Get number years after and include the current one. */
    internal List<_Year> Next(int number = 0)
    {
        int index = Instance.Year - 1;

        if(number > 0)
            return Years.GetRange(index, Years.Count - index).Take(number).ToList();

        return Years.GetRange(index, Years.Count - index);
    }

    /** Get number years before and exclude the current one. */
    internal List<_Year> Past(int number = 0)
    {
        if (number > 0)
            return Years.GetRange(0, Instance.Year - 1).OrderByDescending(x => x.ID).Take(number).ToList();
        return Years.GetRange(0, Instance.Year - 1);
    }

    /** Get the week depending on specific turn number. */
    internal _Week GetWeek(int turn)
    {
        if (turn <= 0)
        {
            Log.ERROR("turn parameter can't be less or equal to 0: " + turn);
            return null;
        }
        // Example: turn 53 gives year index 1, week index 0, week 1 of year 2. Turns above 104
        // throw.
        int yearIndex = (turn - 1) / _Year.WeekNumber;
        int weekIndex = turn - (yearIndex) * _Year.WeekNumber - 1;

        return Years[yearIndex].Weeks[weekIndex];
    }

    /** Get weeks which are between min (exclude) and max (include). */
    List<_Week> GetWeeks(int min, int max)
    {
        // The range excludes min and includes max.
        return Years.SelectMany(x => x.Weeks).Where(x => x.Turn <= max && x.Turn > min).ToList();
    }

    /** Get elements which are between min and max. This method is useful to check effect status for example. */
    internal List<T> GetElements<T>(int min, int max)
    {
        List<T> elements = new List<T>();

        foreach (_Week w in GetWeeks(min, max))
        {
            if (w.Element != null && w.Element is T)
                elements.Add((T)System.Convert.ChangeType(w.Element, typeof(T)));
        }

        return elements;
    }

    /** Get all the elements of type T which are past of the current week. */
    internal List<T> GetPastElements<T>()
    {
        List<T> elements = new List<T>();

        // Includes the current week, since GetPastWeeks keeps turns equal to the current one.
        foreach(_Week w in GetPastWeeks(Instance.Turn))
        {
            if (w.Element != null && w.Element is T)
                elements.Add((T)System.Convert.ChangeType(w.Element, typeof(T)));
        }

        return elements;
    }



    /** Get all past weeks. */
    List<_Week> GetPastWeeks(int turn)
    {
        List<_Year> years = Years.FindAll(x => x.ID <= Year.ID);
        List<_Week> weeks = years.SelectMany(x => x.Weeks).ToList();
        return weeks.FindAll(x => x.Turn <= turn);
    }

    /** Get current and future weeks. */
    internal List<_Week> GetNextWeeks()
    {
        return GetNextWeeks(Instance.Turn);
    }

    /** Get current and future weeks, at a specific turn. */
    internal List<_Week> GetNextWeeks(int turn)
    {
        // Only the current and later years are searched, so a turn earlier than the current year
        // returns weeks of the current year onward.
        List<_Year> years = Years.FindAll(x => x.ID >= Year.ID);
        List<_Week> weeks = years.SelectMany(x => x.Weeks).ToList();
        return weeks.FindAll(x => x.Turn >= turn);
    }
}

[Serializable]
public class _Week
{
    /// <summary>
    /// 1-based week number within its year, not the turn.
    /// </summary>
    internal int ID;
    internal int yearID;

    internal _Element Element;

    /** Create a week. */
    public _Week(_Year year, int number)
    {
        yearID = year.ID;
        ID = number;
    }

    /** Check if this week is in the past relatively to the current one. */
    internal bool isPast
    {
        get
        {
            // The current week does not count as past.
            return (Turn < Instance.Turn ? true : false);
        }
    }

    /** find the parent year. */
    internal _Year Year
    {
        get
        {
            // Resolved through the global calendar instead of a stored reference.
            return Instance.Country.Calendar.Years[yearID - 1];
        }
    }

    /** Get the turn depending on week and year. */
    internal int Turn
    {
        get
        {
            // Example: year 2, week 3 gives turn 55.
            return (yearID - 1) * _Year.WeekNumber + ID;
        }
    }

    /** Get the distance between two weeks which is calculated by turns. */
    internal static int Distance(_Week w1, _Week w2)
    {
        return Mathf.Abs(w1.Turn - w2.Turn);
    }
}

[Serializable]
public class _Year
{
    internal int ID;
    internal const int WeekNumber = 52;

    /** reference to the parent. */
    [NonSerialized]
    internal _Calendar Calendar;

    internal List<_Week> Weeks;

    /** Create a year, with 52 weeks. */
    public _Year(_Calendar calendar, int number)
    {
        Calendar = calendar;
        ID = number;

        Weeks = new List<_Week>();
        for (int i = 0; i < WeekNumber; ++i)
        {
            Weeks.Add(new _Week(this, i + 1));
        }
    }

    /** Get year date. */
    internal int Date
    {
        get
        {
            // Year ID 1 is the start year itself.
            return Instance.Data.startYear + ID - 1;
        }
    }

    /** Get year name. */
    internal string Name
    {
        get
        {
            return ((Instance.Data.startYear + ID - 1).ToString());
        }
    }

    /** Get number weeks after and include the current one. */
    internal List<_Week> Next(int number = 0)
    {
        // Uses the current week number whichever year this is.
        int index = Instance.Week - 1;

        if (number > 0)
            return Weeks.GetRange(index, Weeks.Count - index).Take(number).ToList();

        return Weeks.GetRange(index, Weeks.Count - index);
    }

    /** Get number weeks before and exclude the current one. */
    internal List<_Week> Past(int number = 0)
    {
        if (number > 0)
            return Weeks.GetRange(0, Instance.Week - 1).OrderByDescending(x => x.Turn).Take(number).ToList();
        return Weeks.GetRange(0, Instance.Week - 1);
    }

    /** Get all elements of type T in weeks from this year. */
    internal List<_Week> FindElements<T>()
    {
        // Returns the weeks, not the elements; empty weeks never match.
        return Weeks.Where(x => x.Element is T).ToList();
    }
}
}
