/*
 * Exposes option strings and writes given values into OptionData.
 */
using System;
using System.Collections.Generic;

namespace TmpToSkpConverter
{
  interface IOptionSwitch
  {
    List<string> OptionStrings { get; }
    void SetValue(List<String> values, OptionData optionData);
  }
}
