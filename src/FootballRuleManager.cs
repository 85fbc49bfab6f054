/*
 * Declares a RuleManager subclass that adds no members of its own.
 */
using UnityEngine;

public class FootballRuleManager : RuleManager {


}
