-- The race rules: boosters on the car's own colour, gates that open to it, and the result screen.
gates = 0
boosts = 0
Stats = "Gates passed: 0, boosts taken: 0"

function UpdateStats()
	Stats = "Gates passed: " .. gates .. ", boosts taken: " .. boosts
end

function OnStart(trigger)
	StartBGM(0.8)
	OpenWings(0.5)
end

function OnBooster(booster, rightColor)
	if rightColor then
		car:ApplySpeedBoost(1)
		boosts = boosts + 1
		UpdateStats()
	end
end

function OnGateUpdate(gate, open)
	gate:ToggleHitbox(open)
end

function OnGatePass(gate)
	gates = gates + 1
	UpdateStats()
end

function OnGateBlock(gate)
	Lose()
end

function OnPlayerSwitchColor()
	print("Switched colour")
end

function OnFinish(trigger)
	car:LockControl()
	billboard:SetTexture("Finish")
	StopBGM(1)
	Win()
end
