// The start: plays one apple minigame round. The first argument, N, is how many apples the player
// catches; the others hit the ground. Ten or more catches win the round.
int catches = args.Length > 0 ? int.Parse(args[0]) : 10;
new AppleRound().Play(catches);
