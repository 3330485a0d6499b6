using System;

public static class InterfaceItemsFlagsUtils
{
    /// <summary>
    /// если какой-то флаг в числе flags не установлен (=0), он станет установленным (=1)
    /// </summary>
    /// <param name="flags">проверяемое число с флагами</param>
    /// <param name="setFlags">число, у которого все установленные (=1) бит, определят опрашиваемые флаги в числе flags</param>
    /// <returns>исходное число flags, но с все установленными флагами</returns>
    public static InterfaceItemsFlags Set(this InterfaceItemsFlags flags, InterfaceItemsFlags setFlags)
    {
        return flags | setFlags;
    }

    /// <summary>
    /// сбрасывает все флаги числа flags так, чтобы тех, что установлены, в clearFlags были сброшены в 0, не затронув остальные
    /// </summary>
    /// <param name="flags">проверяемое число с флагами</param>
    /// <param name="clearFlags">число, у которого все установленные (=1) бит, определят опрашиваемые флаги в числе flags</param>
    /// <returns>исходное число flags, но с все проверяемыми флагами в сброшенном состоянии (=0)</returns>
    public static InterfaceItemsFlags Clear(this InterfaceItemsFlags flags, InterfaceItemsFlags clearFlags)
    {
        return flags & ~(clearFlags);
    }

    /// <summary>
    /// проверяет флаг(и). Флаги считаются установленными, если все их биты в числе flags равны 1.
    /// </summary>
    /// <param name="flags">проверяемое число с флагами</param>
    /// <param name="flagToTest">число, у которого все установленные (=1) бит, определят опрашиваемые флаги в числе flags</param>
    /// <returns>действительность/недействительность флага(ов)</returns>
    public static bool IsSet(this InterfaceItemsFlags flags, InterfaceItemsFlags flagToTest)
    {
        // An empty mask would make every value count as set, so it is rejected instead.
        if (flagToTest == InterfaceItemsFlags.None)
            throw new ArgumentOutOfRangeException("flagToTest", "Value must not be 0");
        return (flags & flagToTest) == flagToTest;
    }

    /// <summary>
    /// перебирает все установленные биты числа flags
    /// </summary>
    public static void ForEach(this InterfaceItemsFlags flags, Action<InterfaceItemsFlags> processFlag)
    {
        if (processFlag == null)
            throw new ArgumentNullException("processFlag");

        //двигаем бит от 0 до 31
        for (uint bitMask = 1; bitMask != 0; bitMask <<= 1)
        {
            // проверяем установлен ли текущий бит
            uint flag = ((uint) flags) & bitMask;
            if (flag != 0)
            {
                // Если флаг установлен, вызываем нашу функцию, которая должна его обработать
                processFlag((InterfaceItemsFlags) flag);
            }
        }
    }

    public static void ForEachNot(this InterfaceItemsFlags flags, Action<InterfaceItemsFlags> processFlag)
    {
        if (processFlag == null)
            throw new ArgumentNullException("processFlag");

        //двигаем бит от 0 до 30
        for (uint bitMask = 1; bitMask << 1 != 0; bitMask <<= 1)
        {
            // проверяем установлен ли текущий бит
            uint flag = ((uint) flags) & bitMask;
            if (flag == 0)
            {
                var flagValue = (InterfaceItemsFlags) bitMask;

                uint res;

                // пропускаем значения, не имеющие имени в перечислении
                if (UInt32.TryParse(flagValue.ToString(), out res) == false)
                {
                    // Если флаг не установлен, вызываем нашу функцию, которая должна его выключить
                    processFlag(flagValue);
                }
            }
        }
    }
}
